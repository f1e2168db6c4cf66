/*
 * Flies a missile toward the bosom socket of entityTarget in one of two modes. StartPlay must be
 * called first. It resets the scale and, for parabola, solves a vertical launch speed and a
 * constant acceleration that reach the target's height at the end of the flight time. For bessel,
 * it stores the start, the end and a local frame. Update advances the flight by frame time unless
 * this missile or its target is stopped. SetDeltaTime moves the missile and, when needToCal is
 * set, calls Finish once the hit point is close to the target or the time is up. Finish hides the
 * missile with zero scale and may spawn stopEffect on the target.
 */
using UnityEngine;
using Horizon.Model;
using Valsania.Entity;

namespace Valsania.Components
{
    public class MissileMoveController : MonoBehaviour
    {
        /// <summary>
        /// Curves for bessel mode: curveScale maps flight progress t to eased progress, and curveX,
        /// Y and Z map that to offsets along _left, _up and _forward in units of the start-to-end
        /// distance.
        /// </summary>
        public AnimationCurve curveX = AnimationCurve.Linear(0, 0, 0, 1);
        public AnimationCurve curveY = AnimationCurve.Linear(0, 0, 0, 1);
        public AnimationCurve curveZ = AnimationCurve.Linear(0, 0, 0, 1);
        public AnimationCurve curveScale = AnimationCurve.Linear(0, 1, 0, 1);

        public MissileMoveType moveType;
        public float speed;
        public string stopEffect;
        public int socketID;
        public CharacterEntity entityTarget;
        public float angle;

        public bool isStop;
        public bool needToCal;

        private Vector3 _targetPosition;
        private float _acceY;
        private float _speedY;
        private bool _isSpeedYZero;
        private float _duration;
        private float _time;

        private Vector3 _direction = Vector3.zero;

        private AnimationCurve _curvePosition;

        private Vector3 _startPosition;
        private Vector3 _endPosition;
        private float _distance;
        private Vector3 _left;
        private Vector3 _up;
        private Vector3 _forward;
        private bool _isFinish = true;
        private float _height;

        private SocketController _socketController;

        public void StartPlay()
        {
            _socketController = gameObject.GetComponent<SocketController>();

            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            if (entityTarget == null)
                return;
            if (moveType == MissileMoveType.parabola)
            {
                _targetPosition = entityTarget.socketList[Horizon.Model.SocketID.BosomSocket].transform.position;

                Vector3 pos = transform.position;
                pos.y = _targetPosition.y;
                // Horizontal distance only, since the start is first lifted to the target's
                // height. E.g. start (0,0,0) and target (3,4,4) give distance 5, and speed 10 then
                // gives a duration of 0.5.
                float distance = Vector3.Distance(pos, _targetPosition);

                _duration = distance / speed;
                // Initial vertical speed from the launch angle in degrees; angle 45 makes _speedY
                // equal to speed.
                _speedY = speed * Mathf.Tan(Mathf.PI * angle / 180.0f);
                float heightDistance = _targetPosition.y - transform.position.y;
                // Chosen so that heightDistance = v·T + a·T²/2 at T = _duration. E.g. height 4, T
                // 0.5, v 10: a = (8 - 10) / 0.25 = -8.
                _acceY = (2 * heightDistance - 2 * _duration * _speedY) / _duration / _duration;
                _direction = _targetPosition - transform.position;
                _direction.y = 0;
                // When both are zero the flight is flat, and SetDeltaTime skips the vertical step.
                _isSpeedYZero = _speedY == 0 && _acceY == 0;
            }
            else if (moveType == MissileMoveType.bessel)
            {
                _startPosition = transform.position;
                _endPosition = entityTarget.socketList[Horizon.Model.SocketID.BosomSocket].transform.position;
                _distance = Vector3.Distance(_startPosition, _endPosition);
                _duration = _distance / speed;

                // Unit vector from start to end; _left is fixed world +Z, and _up is perpendicular
                // to both.
                _forward = (_endPosition - _startPosition) / _distance;
                _left = new Vector3(0, 0, 1);
                _up = Vector3.Cross(_left, _forward);
            }
            _time = 0;

            _isFinish = false;
        }

        void Update()
        {
            if (isStop)
            {
                return;
            }
            if (entityTarget.isStop)
            {
                return;
            }
            SetDeltaTime(Time.deltaTime);
        }

        public void SetDeltaTime(float deltaTime)
        {
            if (needToCal && !_isFinish)
            {
                // Finishes when the hit point is within about 0.32 units of the target (squared
                // distance 0.1), or else once elapsed time exceeds the planned duration.
                if ((GetHitPosition() - GetTargetPosition()).sqrMagnitude < 0.1f)
                {
                    Finish();
                    return;
                }
                else

                    if (_time > _duration)
                {
                    Finish();
                    return;
                }
            }
            if (moveType == MissileMoveType.parabola)
            {
                Vector3 pos = transform.position;
                _time += deltaTime;
                // Horizontal step along the flattened direction at constant speed; the vertical
                // part is added separately below.
                transform.position += _direction.normalized * deltaTime * speed;
                if (!_isSpeedYZero)
                {
                    float heightMove = 0;
                    heightMove = _speedY * deltaTime;
                    float heightAcce = _acceY * deltaTime;
                    // The vertical step is v·dt plus a·dt², and then v grows by a·dt.
                    heightMove += heightAcce * deltaTime;
                    transform.position += new Vector3(0, heightMove, 0);
                    _speedY += heightAcce;
                }
            }
            else if (moveType == MissileMoveType.bessel)
            {
                if (entityTarget == null)
                    return;
                _forward = (_endPosition - _startPosition) / _distance;
                _left = new Vector3(0, 0, 1);
                _up = Vector3.Cross(_left, _forward);

                // The frame vectors above were rebuilt from last frame's end point before it is
                // refreshed here, while _distance and _duration stay as measured in StartPlay.
                _endPosition = entityTarget.socketList[Horizon.Model.SocketID.BosomSocket].transform.position;
                _time += deltaTime;
                float t = _time / _duration;
                float scaleT = curveScale.Evaluate(t);
                float x = curveX.Evaluate(scaleT);
                float y = curveY.Evaluate(scaleT);
                float z = curveZ.Evaluate(scaleT);

                Vector3 lastPosition = transform.position;
                // The base point is the straight interpolation at eased progress, and the curve
                // offsets scaled by _distance are added to it. E.g. y 0.2 over distance 10 lifts
                // the point 2 units along _up.
                Vector3 destVector = Vector3.Lerp(_startPosition, _endPosition, scaleT);
                destVector = destVector + _left * x * _distance + _up * y * _distance + _forward * z * _distance;
                transform.position = destVector;
                Vector3 deltaPos = transform.position - lastPosition;
                // Faces along the step just taken.
                transform.LookAt(transform.position + deltaPos.normalized);

            }
        }

        public void Finish()
        {
            _time = 0;
            transform.localScale = new Vector3(0, 0, 0);
            _isFinish = true;
            if (!string.IsNullOrEmpty(stopEffect))
            {
                EffectModel effect = EffectModelPool.GetInstance().Pop();
                effect.path = stopEffect;
                effect.play = true;
                effect.push = true;
                effect.isOnSocket = true;
                effect.duration = 2.0f;
                effect.id = Main.GetEntityManager().CreateID();
                EffectEntity entity = Main.GetEntityManager().OnSpawn<EffectEntity>(effect);
                // The effect attaches to the target's socketID socket, which may differ from the
                // bosom socket the missile aimed at.
                entity.transform.parent = entityTarget.socketList[socketID].transform;
                entity.transform.localPosition = new Vector3(0, 0, 0);
            }
        }

        private Vector3 GetHitPosition()
        {
            if (_socketController == null)
                return transform.position;
            if (_socketController.socketList.Count == 0)
                return transform.position;

            return _socketController.socketList[0].transform.position;
        }

        /// <summary>
        /// Falls back to the entity position when the socket list has no bosom-socket index.
        /// </summary>
        private Vector3 GetTargetPosition()
        {
            if (entityTarget.socketList.Count <= SocketID.BosomSocket)
                return entityTarget.GetPosition();

            return entityTarget.socketList[SocketID.BosomSocket].transform.position;
        }
    }
}
