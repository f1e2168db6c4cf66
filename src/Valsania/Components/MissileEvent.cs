/*
 * Spawns missiles from a socket at one or more targets. If the self team manager has a live
 * selected target, a single missile goes to it. Otherwise GetTargets picks targets within the
 * entity's fieldOfView by the model's attackAmountsType. The choices are all targets, the nearest
 * N, N random ones that can be attacked, or the entity's own target. CreateMissile spawns one
 * MissileEntity per target, carrying the model, owner and target.
 */
using Valsania.Entity;
using Horizon.Model;

namespace Valsania.Components
{
	public class MissileEvent : BaseSAEvent
	{
		public MissileEvent()
		{
			skillEventType = SkillEventType.Missile;
		}

		public override void OnEventStart()
		{
			base.OnEventStart();

			// The team's selected target overrides the model's targeting rule entirely.
			if(Main.GetSelfTeamManager().target != null && Main.GetSelfTeamManager().target.fightData.hp > 0){
				CreateMissile(Main.GetSelfTeamManager().target);
			}
			else{
				GetTargets();
			}
		}

		private void GetTargets()
		{
			var curModel = (MissileSkillEventModel) model;
			if (curModel.hitAmountInfo.attackAmountsType == AttackAmountsType.all)
			{
				var targets = Main.GetEntityManager().GetTargets(_entity, _entity.fieldOfView);
				// A null list fires nothing; an empty list just skips the loop.
				if (targets == null)
				{
					return;
				}

				for (int i = 0; i < targets.Count; i++)
				{
					CreateMissile(targets[i]);
				}
			}
			else if (curModel.hitAmountInfo.attackAmountsType == AttackAmountsType.nearest)
			{
				var targets = Main.GetEntityManager().GetNearestTargets(_entity, _entity.fieldOfView, curModel.hitAmountInfo.numbers);
				if (targets == null)
				{
					return;
				}

				for (int i = 0; i < targets.Count; i++)
				{
					CreateMissile(targets[i]);
				}
			}
			else if (curModel.hitAmountInfo.attackAmountsType == AttackAmountsType.random)
			{
				var targets = Main.GetEntityManager().GetRandomTargets(_entity, _entity.fieldOfView, curModel.hitAmountInfo.numbers);
				if (targets == null)
				{
					return;
				}
				for (int i = 0; i < targets.Count; i++)
				{
					// Only the random mode skips targets that cannot be attacked.
					if (!targets[i].CanBeAttack())
					{
						continue;
					}
					CreateMissile(targets[i]);
				}
			}
			else if (curModel.hitAmountInfo.attackAmountsType == AttackAmountsType.target)
			{
				// Any attackAmountsType other than these four fires nothing.
				if (_entity.target == null)
				{
					return;
				}

				CreateMissile(_entity.target);
			}
		}

		private void CreateMissile(CharacterEntity target) {
			var curModel = (MissileSkillEventModel) model;
			// Each missile starts from the socket's current world position.
			UnityEngine.Vector3 sourcePos = _entity.socketList[curModel.socketID].transform.position;
			MissileEntityModel data = new MissileEntityModel();
			data.id = Main.GetEntityManager().CreateID();
			data.position = sourcePos;
			data.path = curModel.missileName;
			data.missileSkillEventModel = curModel;
			data.owner = _entity;
			data.target = target;

			var entity = Main.GetEntityManager().OnSpawn<MissileEntity>(data);
		}
	}
}
