/*
 * Skill event that, on start, calls the entity manager's SetBrightWithoutEntity with the caster.
 * It is the counterpart of SetDarkEvent.
 */
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Components
{
    public class SetBrightEvent : BaseSAEvent
    {
        public SetBrightEvent()
        {
            skillEventType = SkillEventType.SetBright;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            Main.GetEntityManager().SetBrightWithoutEntity(_entity);
        }
    }
}
