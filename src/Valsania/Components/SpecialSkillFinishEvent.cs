/*
 * Skill event that, on start, raises the caster's SkillFinishEvent, or does nothing when there is
 * no caster.
 */
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Components
{
    public class SpecialSkillFinishEvent : BaseSAEvent
    {
        public SpecialSkillFinishEvent()
        {
            skillEventType = SkillEventType.SpecialSkillFinish;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            if(_entity != null)
            {
                _entity.SkillFinishEvent();
            }
           
        }
    }
}
