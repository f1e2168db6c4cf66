/*
 * Puts the entity into the self team's front line for a configured time, then plays a two-part
 * return animation and restores its starting pose. OnEventStart sets isFront, adds the entity to
 * frontList, sets the nongdu attribute to 200 and starts ChangeFrontTick on the entity itself.
 * When the duration runs out, the coroutine undoes those steps.
 */
using System.Collections;
using System.Collections.Generic;
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
	public class ChangeFrontEvent : BaseSAEvent
	{
		public ChangeFrontEvent()
		{
			skillEventType = SkillEventType.ChangeFront;
		}
		
		public override void OnEventStart()
		{
			base.OnEventStart();
			
			var curModel = (ChangeFrontSkillEventModel) model;
			
			_entity.characterInfo.isFront = true;
			
			Main.GetSelfTeamManager().frontList.Add(_entity);

			_entity.fightData.setAttr((short)AttributeType.nongdu, 200);
				
			_entity.StartCoroutine(ChangeFrontTick(curModel.duration));
		}

		private IEnumerator ChangeFrontTick(float duration)
		{
			// Pose is captured before the wait so it can be put back exactly after skill4_2
			// starts.
			Vector3 sourcePosition = _entity.GetPosition();
			Vector3 eulerAngles = _entity.go.transform.eulerAngles;
			SpriteRenderer spriteRenderer = _entity.spriteRenderer;
			bool flipX = spriteRenderer.flipX;
			// Time counts down only on frames where the entity is not stopped, so a 3s duration
			// with 1s of stop takes about 4s of real time.
			while (duration > 0)
			{
				if (_entity.isStop)
				{
					yield return 0;
				}
				else
				{
					duration -= Time.deltaTime;
					yield return 0;
				}
			}

			// A destroyed or dead entity exits here and skips all the cleanup below.
			if (_entity == null || _entity.fightData.hp <= 0)
			{
				yield break;
			}
			
			_entity.characterInfo.isFront = false;
			
			Main.GetSelfTeamManager().frontList.Remove(_entity);

			yield return 0;

			if (_entity.state == StateType.MoveState)
			{
				_entity.PlayIdleAnimation(true);
			}
			_entity.stateController.AddAnimation("skill4_1",true);
			yield return new WaitForSeconds(0.167f);
			_entity.stateController.AddAnimation("skill4_2",true);
			_entity.go.transform.position = sourcePosition;
			_entity.go.transform.eulerAngles = eulerAngles;
			spriteRenderer.flipX = flipX;
			
			yield return new WaitForSeconds(1.25f);
			_entity.PlayIdleAnimation(true);

			_entity.fightData.setAttr((short)AttributeType.nongdu, 0);
		}
	}
}
