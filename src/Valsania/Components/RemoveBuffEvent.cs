/*
 * Registers the RemoveBuff event type; it adds no start behaviour of its own.
 */
using Horizon.Model;

namespace Valsania.Components
{
    public class RemoveBuffEvent : BaseSAEvent
    {
        public RemoveBuffEvent()
        {
            skillEventType = SkillEventType.RemoveBuff;
        }
    }
}
