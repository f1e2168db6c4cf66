/*
 * Swaps the owner's skills for a timed period through its skill controller. Normal skills and
 * other skills are each replaced only when the model lists at least one ID.
 */
using Valsania.Entity;
using Horizon.Model;

namespace Valsania.Components
{
    public class ChangeSkillEvent : BaseSAEvent
    {
        public ChangeSkillEvent()
        {
            skillEventType = SkillEventType.ChangeSkill;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();

            var curModel = (ChangeSkillEventModel)model;
            if (curModel.normalSkillIDList.Count > 0)
            {
                container.skillObject.skillController.ChangeNormalSkill(curModel.normalSkillIDList);
            }
            if (curModel.skillIDList.Count > 0)
            {
                container.skillObject.skillController.ChangeSkill(curModel.skillIDList);
            }
            
            // Set in every case, even when both lists are empty.
            container.skillObject.skillController.SetChangeSkillDuration(curModel.duration);
        }
    }
}
