/*
 * Stops the entity from moving for the rest of the current skill by clearing canMoveInSkill.
 */
using Horizon.Model;
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Components
{
	public class EndMoveEvent : BaseSAEvent
	{
		public EndMoveEvent()
		{
			skillEventType = SkillEventType.EndMove;
		}

		public override void OnEventStart()
		{
			base.OnEventStart();
			_entity.canMoveInSkill = false;
		}
	}
}
