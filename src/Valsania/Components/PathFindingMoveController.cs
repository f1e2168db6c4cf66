/*
 * Moves a character along a navigation mesh through a NavMeshMove. OnInit creates the mover and
 * starts it at the current position with the entity's speed, and MoveTo then requests a path.
 * While the mover reports MOVING or TO_CLOSED, Update steps it by frame time, copies its position
 * onto the transform and turns the forward toward its normal. Each assigned EndMoveHandler gets at
 * most one result, since it is cleared after being called.
 */
using Valsania.Entity;
using UnityEngine;
using Horizon.PathFinding;
using Vector3 = UnityEngine.Vector3;

namespace Valsania.Components
{
    public class PathFindingMoveController : MonoBehaviour
    {
        private NavMeshMove _navMeshMove;
        private Vector3 _position;
        private CharacterEntity _entity;
        private Vector3 _des; //寻路目的地

        public System.Action<bool> EndMoveHandler; //找不到路的时候回调并不一定真正结束

        public void OnInit(CharacterEntity entity)
        {
            _entity = entity;
            _navMeshMove = new NavMeshMove();
            _position = transform.position;
            StartNavMeshMove();
        }

        private void Update()
        {
            MoveByNavMesh();
        }

        private void MoveByNavMesh()
        {
            if (_navMeshMove == null)
            {
                return;
            }
            if (_navMeshMove.GetObjectState() == ObjectState.MOVING ||
                _navMeshMove.GetObjectState() == ObjectState.TO_CLOSED)
            {
                _navMeshMove.Update(Time.deltaTime);

                if (_navMeshMove.position != null)
                {
                    _position.x = _navMeshMove.position.x;
                    _position.y = _navMeshMove.position.y;
                    _position.z = _navMeshMove.position.z;

                    transform.position = _position;

                    Vector3 normal = new Vector3(_navMeshMove.GetNormal().x, _navMeshMove.GetNormal().y, _navMeshMove.GetNormal().z);
                    // Eases the facing rather than snapping it: with 10 times frame time as the
                    // blend, about a sixth of the gap closes per frame at 60 frames per second.
                    transform.forward = Vector3.Lerp(transform.forward, normal, 10f * Time.deltaTime);
                }

            }
        }

        public bool IsMoving()
        {
            return _navMeshMove.GetObjectState() == ObjectState.MOVING || _navMeshMove.GetObjectState() == ObjectState.TO_CLOSED;
        }

        private void StartNavMeshMove()
        {
            // Coordinates are copied field by field into the path-finding library's own Vector3
            // type.
            Horizon.PathFinding.Vector3 startPos = new Horizon.PathFinding.Vector3(transform.position.x, transform.position.y, transform.position.z);
            _navMeshMove.Start(startPos, false, false, -1, _entity.fightData.speed);
        }

        public void MoveTo(Vector3 pos)
        {
            _des = pos;

            Horizon.PathFinding.Vector3 startPos = new Horizon.PathFinding.Vector3(transform.position.x, transform.position.y, transform.position.z);

            Horizon.PathFinding.Vector3 endPos = new Horizon.PathFinding.Vector3(pos.x, pos.y, pos.z);

            _navMeshMove.EndMoveHandler = EndMoveCallback;
            _navMeshMove.MoveTo(startPos, endPos);
        }

        public void StopNavMeshMove()
        {
            // The handler gets false and is cleared before the mover is told to stop, so a later
            // end reported by the mover no longer reaches it.
            EndMoveCallback(false);

            _navMeshMove.EndMove();
        }

        public void OnDestroy()
        {
            // Destroying any one of these controllers calls OnDestroy on the shared NavigationMesh
            // instance.
            NavigationMesh.GetInstance().OnDestroy();
        }

        public void EndMoveCallback(bool success)
        {
            if (EndMoveHandler != null)
            {
                EndMoveHandler(success);
                EndMoveHandler = null;
            }
        }
    }
}
