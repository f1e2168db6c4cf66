/*
 * Skill event that ends the owning skill, when the container has one. For player casters it also
 * raises the player's normal-skill finish notification.
 */
using Valsania.Entity;
using Valsania.Manager;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
    public class SkillFinishEvent : BaseSAEvent
    {
        public SkillFinishEvent()
        {
            skillEventType = SkillEventType.SkillFinish;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            if (container.skillObject != null)
            {
                container.skillObject.FinishSkill();
            }
            if (_entity is PlayerEntity)
            {
                ((PlayerEntity)_entity).NormalSkillFinishEvent();
            }
        }
    }
}
