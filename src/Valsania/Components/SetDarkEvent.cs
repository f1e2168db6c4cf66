/*
 * Skill event that, on start, calls the entity manager's SetDarkWithoutEntity with the caster.
 */
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Components
{
    public class SetDarkEvent : BaseSAEvent
    {
        public SetDarkEvent()
        {
            skillEventType = SkillEventType.SetDark;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            Main.GetEntityManager().SetDarkWithoutEntity(_entity);
        }
    }
}
