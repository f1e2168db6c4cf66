/*
 * Teleports the entity either to a random position or next to a chosen enemy. Afterward it calls
 * ClearSelectEntity on the self team with this entity cast to EnemyEntity. With isToPosition set,
 * flyingRandom gives a 20% chance of a shift 1 to 2 units left, otherwise a random y in -3 to 3.
 * The non-flying path picks x and y from the model's ranges. Otherwise the target is the nearest
 * or a random enemy within 20 units, or the entity's own target. MoveToTarget then places the
 * entity one unit to either side of it.
 */
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
	public class MoveToRandomPositionEventOrCharacter : BaseSAEvent
	{
		public MoveToRandomPositionEventOrCharacter()
		{
			skillEventType = SkillEventType.MoveToRandomPosition;
		}

		public override void OnEventStart()
		{
			base.OnEventStart();
			
			var curModel = (MoveToRandomPositionModel) model;
			//移动到随机位置，有几个简单的随机范围
			if (curModel.isToPosition)
			{
				//飞行对象随机出生特殊处理
				if (curModel.flyingRandom)
				{
					// Integer Range excludes 100, so values 0-19 (20 of 100) take the left shift.
					int random = Random.Range(0, 100);
					if (random < 20)
					{
						float newX = _entity.GetPosition().x - Random.Range(1, 2f);
						_entity.go.transform.position = new Vector3(newX, _entity.go.transform.position.y, _entity.go.transform.position.z);
						_entity.spriteRenderer.flipX = true;
					}
					else
					{
						float newY = Random.Range(-3, 3f);
						_entity.go.transform.position = new Vector3(_entity.go.transform.position.x, newY, _entity.go.transform.position.z);
						_entity.spriteRenderer.flipX = true;
					}
				}
				else
				{
					// Only z is kept; x and y both come from the model's ranges.
					float newX = Random.Range(curModel.xMin, curModel.xMax);
					float newY = Random.Range(curModel.yMin, curModel.yMax);
					_entity.go.transform.position = new Vector3(newX, newY, _entity.go.transform.position.z);
					_entity.spriteRenderer.flipX = true;
				}
			}
			//移动到对方某个有效位置
			else
			{
				if (curModel.targetType == MoveTowardsType.nearest)
				{
					var targets = Main.GetEntityManager().GetNearestTargets(_entity, 20.0f, 1);
					if (targets == null || targets.Count == 0)
					{
						// Returning here also skips the ClearSelectEntity call at the end.
						return;
					}

					MoveToTarget(targets[0]);
				}
				else if (curModel.targetType == MoveTowardsType.random)
				{
					var targets = Main.GetEntityManager().GetRandomTargets(_entity, 20.0f, 1);
					if (targets == null || targets.Count == 0)
					{
						return;
					}

					MoveToTarget(targets[0]);
				}
				else if (curModel.targetType == MoveTowardsType.target)
				{
					if (_entity.target == null)
					{
						return;
					}

					MoveToTarget(_entity.target);
				}
			}
			
			//从己方剔除此单位
			Main.GetSelfTeamManager().ClearSelectEntity((EnemyEntity) _entity);
		}


		private void MoveToTarget(CharacterEntity entity)
		{
			// A coin flip: below 50 puts the entity 1 unit left of the target, unflipped;
			// otherwise 1 unit right, flipped. y and z match the target.
			float probability = UnityEngine.Random.Range(0f, 100f);
			if (probability < 50)
			{
				float x = entity.GetPosition().x - 1f;
				_entity.go.transform.position = new Vector3(x, entity.GetPosition().y, entity.GetPosition().z);
				_entity.spriteRenderer.flipX = false;
			}
			else
			{
				float x = entity.GetPosition().x + 1f;
				_entity.go.transform.position = new Vector3(x, entity.GetPosition().y, entity.GetPosition().z);
				_entity.spriteRenderer.flipX = true;
			}
		}
	}
}
