/*
 * Kills the self team's shuijing entity by calling its Dead method as soon as the event starts.
 */
using Valsania.Entity;
using Horizon.Model;

namespace Valsania.Components
{
	public class KillShuijingEvent : BaseSAEvent
	{
		public KillShuijingEvent()
		{
			skillEventType = SkillEventType.KillShuijing;
		}

		public override void OnEventStart()
		{
			base.OnEventStart();
			Main.GetSelfTeamManager().shuijingEntity.Dead();
		}
	}
}
