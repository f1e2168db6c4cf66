/*
 * Refreshes the entity's target list for later events. It clears the list, resets findTargetIndex
 * to 0 and refills targets from the entity manager within radius 1000, using the model's
 * findTargetWay.
 */
using Valsania.Entity;
using Horizon.Model;

namespace Valsania.Components
{
	public class FindTargetsEvent : BaseSAEvent
	{
		public FindTargetsEvent()
		{
			skillEventType = SkillEventType.FindTarget;
		}

		public override void OnEventStart()
		{
			base.OnEventStart();
			if (_entity.targets != null)
			{
				_entity.targets.Clear();
			}
			_entity.findTargetIndex = 0;
			
			var curModel = (FindTargetsSkillEventModel) model;
			
			// Any other value leaves targets as the cleared list, or null if it was null.
			switch (curModel.findTargetWay)
			{
				case FindTargetWay.none:
					_entity.targets = Main.GetEntityManager().GetTargets(_entity, 1000f);
					break;
				case FindTargetWay.nearest:
					_entity.targets = Main.GetEntityManager().GetNearestTargets(_entity, 1000f, curModel.number);
					break;
				case FindTargetWay.minangle:
					_entity.targets = Main.GetEntityManager().GetMinAngleTargets(_entity, 1000f, curModel.number);
					break;
				case FindTargetWay.nearestToShuijing:
					// Searches around the team's shuijing entity instead of this entity.
					_entity.targets = Main.GetEntityManager().GetNearestTargets(Main.GetSelfTeamManager().shuijingEntity, 1000f, curModel.number);
					break;
			}
		}
	}
}
