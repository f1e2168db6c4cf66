using System;

namespace Horizon.PathFinding
{
    /// <summary>
    /// 在导航网格上移动: a straight line at a constant speed from the start to the end (both moved
    /// onto the mesh first). Update advances it; on arrival the state goes back to IDLE and
    /// EndMoveHandler(true) is called once.
    /// </summary>
    public class NavMeshMove
    {
        /// <summary>
        /// Within this distance of the end the move is in its last stretch (TO_CLOSED).
        /// </summary>
        private const float CLOSE_DISTANCE = 0.5f;

        public Vector3 position;
        public Action<bool> EndMoveHandler;

        private Vector3 _end = new Vector3();
        private Vector3 _normal = new Vector3();
        private float _speed;
        private ObjectState _state = ObjectState.IDLE;

        /// <summary>
        /// Places the mover at startPos with the given speed (units per second), not moving. The
        /// two flags and the int are options of a full path finder that a straight move on the flat
        /// field doesn't need.
        /// </summary>
        public void Start(Vector3 startPos, bool option1, bool option2, int option3, float speed)
        {
            position = NavigationMesh.GetInstance().ClosestPoint(startPos);
            _speed = speed;
            _state = ObjectState.IDLE;
        }

        public ObjectState GetObjectState()
        {
            return _state;
        }

        /// <summary>
        /// 移动方向(单位向量)
        /// </summary>
        public Vector3 GetNormal()
        {
            return _normal;
        }

        public void MoveTo(Vector3 start, Vector3 end)
        {
            NavigationMesh mesh = NavigationMesh.GetInstance();
            position = mesh.ClosestPoint(start);
            _end = mesh.ClosestPoint(end);
            float distance = Distance(position, _end);
            if (distance > 0)
            {
                _normal.Clone((_end.x - position.x) / distance, (_end.y - position.y) / distance, (_end.z - position.z) / distance);
            }
            // Already there: the next Update ends the move.
            _state = distance > CLOSE_DISTANCE ? ObjectState.MOVING : ObjectState.TO_CLOSED;
        }

        public void Update(float deltaTime)
        {
            if (_state != ObjectState.MOVING && _state != ObjectState.TO_CLOSED)
            {
                return;
            }
            float distance = Distance(position, _end);
            float step = _speed * deltaTime;
            if (step >= distance)
            {
                position.Clone(_end.x, _end.y, _end.z);
                _state = ObjectState.IDLE;
                Action<bool> handler = EndMoveHandler;
                EndMoveHandler = null;
                if (handler != null)
                {
                    handler(true);
                }
                return;
            }
            position.Clone(position.x + _normal.x * step, position.y + _normal.y * step, position.z + _normal.z * step);
            if (distance - step <= CLOSE_DISTANCE)
            {
                _state = ObjectState.TO_CLOSED;
            }
        }

        /// <summary>
        /// Stops where it is, without calling EndMoveHandler (the caller reports the stop itself).
        /// </summary>
        public void EndMove()
        {
            _state = ObjectState.IDLE;
            EndMoveHandler = null;
        }

        private static float Distance(Vector3 a, Vector3 b)
        {
            float dx = b.x - a.x;
            float dy = b.y - a.y;
            float dz = b.z - a.z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }
}
