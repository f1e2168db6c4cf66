/*
 * Moves a player from a joystick vector through its CharacterController and checks the target
 * point against the path-finding world grid. MoveByStick normalises the stick vector, estimates
 * the next position and looks up the grid there. With no grid, or a height below -100, it calls
 * SimpleMove with zero so the player stands still; otherwise it moves at speed in the stick
 * direction and marks the player as moving. StopMoveByStick clears that flag.
 */
using Valsania.Entity;
using UnityEngine;
using Horizon.PathFinding;
using Vector3 = UnityEngine.Vector3;
using Random = UnityEngine.Random;
using Grid = Horizon.PathFinding.Grid;


namespace Valsania.Components
{
    public class PositionController : MonoBehaviour
    {
        private static float _positionSynchronizeTime = 0.2f;
        private static float _synchronizeLength = 2f;
        private static float _synchronizeAngle = 30f;

        private Vector3 _estimatePosition = new Vector3();
        private float _positionSynTemp;

        private Vector2 _direction;
        private Vector2 _angle;
        private PlayerEntity _entity;
        private bool _isMoving;

        private CharacterController _characterController;

        public void OnInit(PlayerEntity entity)
        {
            _entity = entity;
            _positionSynTemp = _positionSynchronizeTime;
            _characterController = _entity.go.GetComponent<CharacterController>();
        }

        public void Update()
        {
            if (!_isMoving)
                return;
        }

        public void MoveByStick(Vector2 angle)
        {
            MoveByStick(angle, _entity.fightData.speed);

        }

        public void MoveByStick(Vector2 angle, float speed)
        {
            // Length of the stick vector; e.g. (3,4) gives 5 and a direction of (0.6, 0.8).
            float length = Mathf.Sqrt(Mathf.Pow(angle.x, 2) + Mathf.Pow(angle.y, 2));
            _angle.x = angle.x / length;
            _angle.y = angle.y / length;

            Vector3 destPosition = transform.position + new Vector3(_angle.x, 0, _angle.y) * speed;
            // Blends toward a point one speed-length away; e.g. speed 5 at 60 frames per second
            // moves about 0.083 of the way. The result feeds the grid lookup below.
            Vector3 nextPosition = Vector3.Lerp(transform.position, destPosition, speed * Time.deltaTime);
            Horizon.PathFinding.Vector3 position = new Horizon.PathFinding.Vector3();
            position.x = nextPosition.x;
            position.y = nextPosition.y;
            position.z = nextPosition.z;

            Horizon.PathFinding.Grid grid = World.GetInstance().GetGrid(position);
            if (grid != null)
            {
                float height = grid.GetHeight(position);
                if (height < -100f)
                {
                    _characterController.SimpleMove(new Vector3(0, 0, 0));
                    return;
                }

                nextPosition.y = height + 0.2f;
                // SimpleMove takes a velocity and applies gravity itself, so the grid height is
                // not written to the transform.
                _characterController.SimpleMove(new Vector3(_angle.x, 0, _angle.y) * speed);

                _isMoving = true;
            }
            else
            {
                Debug.LogError("grid is null : " + position.x + " " + position.y + " " + position.z);
                _characterController.SimpleMove(new Vector3(0, 0, 0));
            }
        }

        public void Rotation(Vector2 angle)
        {
            Vector3 lookAtPos = new Vector3(_angle.x, 0, _angle.y);
            Quaternion quaternion = Quaternion.LookRotation(lookAtPos);
            // Turns toward the direction stored by the last MoveByStick, blending by 10 times
            // frame time each call.
            transform.rotation = Quaternion.Lerp(transform.rotation, quaternion, 10f * Time.deltaTime);
        }

        public void StopMoveByStick()
        {
            _isMoving = false;
            _positionSynTemp = _positionSynchronizeTime;
        }
    }
}
