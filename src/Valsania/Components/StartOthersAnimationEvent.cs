/*
 * Skill event that resumes animation for every entity except the caster through the entity
 * manager.
 */
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Components
{
    public class StartOthersAnimationEvent : BaseSAEvent
    {
        public StartOthersAnimationEvent()
        {
            skillEventType = SkillEventType.StartOthersAnimation;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            Main.GetEntityManager().StartOthersAnimationWithoutEntity(_entity);
        }
    }
}
