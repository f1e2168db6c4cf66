/*
 * Forwards joystick movement to the player entity and returns the entity to idle when the stick is
 * released during a move.
 */
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Components
{
	public class InputController
	{
		public bool isEnable = true;

		private PlayerEntity _entity;
		private ETCJoystick _InputJoystick;
		private SmoothCameraFollow _smoothCameraFollow;

		public InputController()
		{
		}

		public void OnInit(PlayerEntity entity)
		{
			InitEasyTouchInput();

			_entity = entity;
		}

		public void OnUpdate(float deltaTime)
		{
			if (!isEnable)
			{
				return;
			}
		}

		public void InitEasyTouchInput()
		{
			if (_InputJoystick != null)
			{
				return;
			}
		}

		private void OnJoystickMoveEnd()
		{
			if (_entity.state == StateType.MoveState)
			{
				_entity.PlayIdleAnimation(true);
			}
		}

		public void OnJoystickMove(Vector2 move)
        {
            // With angle 0, cos is 1 and sin is 0, so the rotation below leaves move unchanged;
            // any other angle in degrees would rotate the stick vector counterclockwise by that
            // amount.
            float angle = -0;
            if(angle < 0)
            {
                angle += 360;
            }
            Vector2 velNew;
            velNew.x = move.x * Mathf.Cos(angle * Mathf.Deg2Rad) - move.y * Mathf.Sin(angle * Mathf.Deg2Rad);
            velNew.y = move.x * Mathf.Sin(angle * Mathf.Deg2Rad) + move.y * Mathf.Cos(angle * Mathf.Deg2Rad);
            move = velNew;

			_entity.MoveTowards(move);
		}

		public void OnJoystickTouchStart()
		{
		}

		public void OnJoystickTouchUp()
		{
			if (_entity.state == StateType.MoveState)
			{
				_entity.PlayIdleAnimation(true);
			}
		}
	}
}
