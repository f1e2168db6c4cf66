/*
 * Skill event that lets the caster move during the skill, at the model's speed.
 */
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Components
{
    public class StartMoveEvent : BaseSAEvent
    {
        public StartMoveEvent()
        {
            skillEventType = SkillEventType.StartMove;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            _entity.canMoveInSkill = true;
            StartMoveSkillEventModel moveModel = model as StartMoveSkillEventModel;
            _entity.skillMoveSpeed = moveModel.speed;
        }
    }
}
