/*
 * Skill event that freezes animation for every entity except the caster through the entity
 * manager.
 */
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Components
{
    public class StopOthersAnimationEvent : BaseSAEvent
    {
        public StopOthersAnimationEvent()
        {
            skillEventType = SkillEventType.StopOthersAnimation;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            Main.GetEntityManager().StopOthersAnimationWithoutEntity(_entity);
        }
    }
}
