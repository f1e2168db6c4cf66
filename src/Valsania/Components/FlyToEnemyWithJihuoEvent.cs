/*
 * Teleports the entity next to its nearest enemy, optionally after hiding and freezing it for
 * flyWaitTime seconds. During that wait, AI is stopped, the component is disabled, animation speed
 * is 0 and the object is parked at a fixed position. All of these are restored afterward. With no
 * live target it lands 1 unit right of where it started. Otherwise it waits out any stop, lands
 * 0.5 left of the target and advances findTargetIndex.
 */
using System.Collections;
using System.Collections.Generic;
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
	public class FlyToEnemyWithJihuoEvent : BaseSAEvent
	{
		public FlyToEnemyWithJihuoEvent()
		{
			skillEventType = SkillEventType.FlyToEnemyWithJihuo;
		}

		public override void OnEventStart()
		{
			base.OnEventStart();
			
			Main.GetInstance().StartCoroutine(MoveToTargetPosition());
		}

		private IEnumerator MoveToTargetPosition()
		{
			FlyToEnemyWithJihuoSkillEventModel flyToEnemyWithJihuoModel = (FlyToEnemyWithJihuoSkillEventModel) model;
			
			// Taken before parking, so the fallbacks are relative to where the event began.
			Vector3 curPos = _entity.GetPosition();

			if (flyToEnemyWithJihuoModel.flyWaitTime != 0)
			{
				_entity.aiController.StopAI();
				_entity.enabled = false;

				// Saved so the entity's own animation speed comes back, not a default.
				float animationSpeed = _entity.stateController.GetSpeed();
				_entity.stateController.SetSpeed(0);
				
				_entity.go.transform.position = new Vector3(100, 100, 100);

				yield return new WaitForSeconds(flyToEnemyWithJihuoModel.flyWaitTime);
				
				_entity.enabled = true;
				_entity.stateController.SetSpeed(animationSpeed);
				_entity.aiController.StartAI();
			}
			
			List<CharacterEntity> targetList = Main.GetEntityManager().GetNearestTargets(_entity, 1000f, 1);
			// A missing or empty list puts the entity 1 unit to the right, unflipped, and ends
			// without touching findTargetIndex.
			if (targetList == null || targetList.Count < 1)
			{
				_entity.go.transform.position = curPos + new Vector3(1, 0, 0);
				_entity.spriteRenderer.flipX = false;
				yield break;
			}

			CharacterEntity target = targetList[0];
			if (target.fightData.hp <= 0)
			{
				_entity.go.transform.position = curPos + new Vector3(1, 0, 0);
				_entity.spriteRenderer.flipX = false;
				yield break;
			}

			Vector3 position = curPos + new Vector3(1, 0, 0);
			if (target != null && target.fightData.hp > 0)
			{
				position = target.GetPosition();
			}
			
			// The target position was read before this wait, so movement of the target during a
			// stop is not followed.
			while (_entity.isStop)
			{
				yield return 0;
			}

			_entity.go.transform.position = position + new Vector3(-0.5f, 0, 0);
			_entity.spriteRenderer.flipX = false;

			// Advanced only on a successful landing; both early exits leave it unchanged.
			_entity.findTargetIndex++;
		}
	}
}
