/*
 * Registers as the CallBeatenObject skill event type; starting it runs only the base OnEventStart.
 */
using Horizon.Model;
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Components
{
    public class CallBeatenObjectEvent : BaseSAEvent
    {
        public CallBeatenObjectEvent()
        {
            skillEventType = SkillEventType.CallBeatenObject;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
        }

        void CreateBeatenEntity(CallBeatenObjectSkillEventModel callBeatenObjectModel)
        {
        }
    }
}
