/*
 * Moves a CharacterEntity so it keeps a fixed offset from the player, held in the player's local
 * space so it turns with the player. While following, a new destination is picked once per second.
 * After following stops, the current leg runs until its estimated travel time is used up, then the
 * entity idles and turns to face the player. OnInit must run first to supply the entity and its
 * CharacterController. Once the entity is dead or its AI type is the fight type, updates stop,
 * since _enable is not set back to true here.
 */
using System.Collections.Generic;
using System.Collections;
using Valsania.Entity;
using Valsania.Manager;
using UnityEngine;

namespace Valsania.Components
{
    public class FollowController
    {
        public bool isFollowing;
        private static float _followDuration = 1f;
		private CharacterEntity _entity;
		private float _followTick;
        /// <summary>
        /// Zero means unset; SetDeltaPosition captures the current offset only in that case.
        /// </summary>
        public Vector3 localDeltaPosition = Vector3.zero;
        private Vector3 _destination;

        private CharacterController _characterController;
        private bool _stop = true;
        private Vector3 _speed;
        private Vector3 _currentSpeed;
        /// <summary>
        /// Seconds left on the current leg when not following.
        /// </summary>
        private float _time = 1;
        private bool _enable = true;

		public void OnInit(CharacterEntity entity)
		{
            _entity = entity;

			_characterController = _entity.go.GetComponent<CharacterController>();
		}

		public void Update(float deltaTime)
		{
            if(_entity.state == StateType.DeadState || _entity.aiController.AIType == AIController.fightAIType)
            {
                _enable = false;
                return;
            }
            if(!_enable)
            {
                return;
            }
            if (isFollowing)
            {
                _followTick += deltaTime;
                if(_followTick > _followDuration)
                {
                    _followTick = 0;
                    GetDestination();
                }
                Move(deltaTime);
            }
            else
            {
                if(!_stop)
                {
                    Move(deltaTime);
                }
                else
                {
                    LookAtPlayer();
                }
            }
		}

        public void SetIsFollowing(bool isFollowing)
        {
            this.isFollowing = isFollowing;
            if(isFollowing)
            {
                // The offset is fixed before the coroutine starts. On the next frame the coroutine
                // plays the move animation and picks the first destination. The entity must be a
                // MonoBehaviour for this cast.
                SetDeltaPosition();
                (this._entity as MonoBehaviour).StartCoroutine(StartMove());
            }
        }

        public void SetDeltaPosition()
        {
            if(localDeltaPosition == Vector3.zero)
            {
                PlayerEntity playerEntity = Main.GetEntityManager().playerEntity;
                localDeltaPosition = playerEntity.go.transform.worldToLocalMatrix.MultiplyPoint(_entity.GetPosition());
            }
            
        }

        void Move(float deltaTime)
        {
            if(!isFollowing)
            {
                _time -= deltaTime;
                if(_time < 0)
                {
                    Stop();
                    return;
                }
            }
            
            // Facing eases toward the travel direction at 5×dt and velocity at 3×dt, which smooths
            // starts and turns; SimpleMove takes a per-second velocity, scaled here by the
            // entity's speed stat.
            _entity.go.transform.forward = Vector3.Lerp(_entity.go.transform.forward, _speed, 5 * Time.deltaTime);
            _currentSpeed = Vector3.Lerp(_currentSpeed, _speed, deltaTime * 3);
            _characterController.SimpleMove(_currentSpeed * _entity.fightData.speed);
        }

        void LookAtPlayer()
        {
            Vector3 direction = Main.GetEntityManager().playerEntity.GetPosition() - _entity.GetPosition();
            _entity.go.transform.forward = Vector3.Lerp(_entity.go.transform.forward, direction.normalized, 5 * Time.deltaTime);
        }

        IEnumerator StartMove()
        {
            yield return 0;
            _entity.PlayMoveAnimation();
            _stop = false;
            GetDestination();
        }

        void Stop()
        {
            _stop = true;
            _entity.PlayIdleAnimation(true);
            _followTick = 0;
        }

        void GetDestination()
        {
            PlayerEntity playerEntity = Main.GetEntityManager().playerEntity;
            // Turns the offset back into world space around the player's current transform.
            Vector3 p = playerEntity.go.transform.localToWorldMatrix.MultiplyPoint(localDeltaPosition);

            Horizon.PathFinding.Vector3 des = new Horizon.PathFinding.Vector3();
            des.Clone(p.x, p.y, p.z);

            Horizon.PathFinding.Grid destinationGrid = Horizon.PathFinding.World.GetInstance().GetGrid(des);

            if(destinationGrid != null)
            {
                float height = destinationGrid.GetHeight(des);
                // Missing grids and heights of -100 or lower are rejected, and the previous
                // destination and direction are kept.
                if(height > -100)
                {
                    _destination = p;
                    // Flattens the height to the entity's own, so the direction is horizontal.
                    _destination.y = _entity.GetPosition().y;
                    float distance = Vector3.Distance(_destination, _entity.GetPosition());
                    // Guards the division; at zero distance _speed becomes a zero vector.
                    if (distance == 0f)
                    {
                        distance = 1f;
                    }
                    _speed = (_destination - _entity.GetPosition()) / distance;
                    // Example: a 6-unit leg at speed 3 gives a 2 s travel time.
                    _time = distance / _entity.fightData.speed;
                }
            }
        }
    }
}
