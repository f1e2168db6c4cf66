/*
 * Moves the entity toward an enemy in one of two ways, chosen by isMoveToPlayer. When it is set,
 * MoveToFinish chases the player for moveDuration seconds, stepping each frame and idling while
 * the player is missing or dead. Otherwise MoveToDirectly teleports the entity 0.5 left of a
 * target and advances findTargetIndex. That target is the team's selected target, or else the
 * first attackable target nearest the shuijing.
 */
using System.Collections;
using System.Collections.Generic;
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
	public class MoveToEnemyEvent : BaseSAEvent
	{
		public MoveToEnemyEvent()
		{
			skillEventType = SkillEventType.Move;

		}

		public override void OnEventStart()
		{
			base.OnEventStart();
			var model = (MoveToEnemySkillEventModel) this.model;
			if (model.isMoveToPlayer)
			{
				MoveTo();
			}
			else
			{
				MoveToDirectly();
			}
		}

		private void MoveTo()
		{
			Main.GetInstance().StartCoroutine(MoveToFinish());
		}

		private IEnumerator MoveToFinish()
		{
			var curModel = (MoveToEnemySkillEventModel) model;
			float tick = 0;
			while (tick < curModel.moveDuration)
			{
				// Ends early if the entity is gone or dead.
				if (_entity == null || _entity.fightData.hp <= 0)
				{
					yield break;
				}

				if (Main.GetEntityManager().playerEntity == null || Main.GetEntityManager().playerEntity.fightData.hp <= 0)
				{
					// Time still counts while the player is absent, so the chase never outlasts
					// moveDuration.
					tick += Time.deltaTime;
					yield return null;
				}
				else
				{
					MoveToPosition(Main.GetEntityManager().playerEntity.GetPosition());
					tick += Time.deltaTime;
					yield return 0;
				}
			}
		}

		private void MoveToPosition(Vector3 pos)
		{
			if (_entity.GetPosition().x > pos.x)
			{
				_entity.spriteRenderer.flipX = true;
			}
			else
			{
				_entity.spriteRenderer.flipX = false;
			}

			//终止条件
			if ((_entity.GetPosition() - pos).sqrMagnitude < 0.25f)
			{
				// Stops closing in within 0.5 units (squared distance under 0.25), but facing is
				// still updated.
				return;
			}

			// Aims one unit along the direction. The lerp factor is deltaTime * speed * 2, e.g.
			// 0.02 * 3 * 2 = 0.12 units this frame.
			Vector3 position = _entity.GetPosition() + (pos - _entity.GetPosition()).normalized;
			_entity.go.transform.position = Vector3.Lerp(_entity.GetPosition(), position, Time.deltaTime * _entity.fightData.speed * 2);
		}

		private void MoveToDirectly()
		{
			if (Main.GetSelfTeamManager().target != null) {
				MoveToTargetPosition(Main.GetSelfTeamManager().target.GetPosition());
				return;
			}
			
			// Searches radius 100 around the shuijing for up to 100 targets.
			List<CharacterEntity> targetList = Main.GetEntityManager().GetNearestTargets(Main.GetSelfTeamManager().shuijingEntity, 100, 100);
			if (targetList == null)
			{
				// A null list stops the current skill. An empty list, or one with no attackable
				// target, leaves the entity where it is.
				_entity.skillController.StopCurrentSkill();
			}
			else
			{
				while (targetList.Count > 0)
				{
					var target = targetList[0];
					if (target.CanBeAttack())
					{
						MoveToTargetPosition(target.GetPosition());
						break;
					}
					else
					{
						// Drops unattackable candidates from the front until one qualifies.
						targetList.RemoveAt(0);
					}
				}
			}
		}

		private void MoveToTargetPosition(Vector3 position)
		{
			_entity.go.transform.position = position + new Vector3(-0.5f, 0, 0);
			_entity.spriteRenderer.flipX = false;
			
			_entity.findTargetIndex++;
		}
	}
}
