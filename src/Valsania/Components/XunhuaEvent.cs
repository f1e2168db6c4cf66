/*
 * Skill event that replaces the caster's target with a XunhuaEntity. The new entity is built from
 * the target's enemy config path, placed at the target's position, and lasts the model's duration.
 */
using Valsania.Entity;
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Components
{
    public class XunhuaEvent : BaseSAEvent
    {
        public XunhuaEvent()
        {
            skillEventType = SkillEventType.Xunhua;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            // Movement during the skill is enabled even when there is no target and nothing else
            // happens.
            _entity.canMoveInSkill = true;
            XunhuaSkillEventModel model = this.model as XunhuaSkillEventModel;
            if(_entity.target == null)
            {
                return;
            }
            EnemyLevelPropertyConfig config = EnemyLevelPropertyConfig.GetConfig(_entity.target.type);
            _entity.target.Clear();
            CallEntityModel callModel = new CallEntityModel();
            callModel.id = Main.GetEntityManager().CreateID();
            callModel.path = config.path;
            callModel.position = _entity.target.GetPosition();
            XunhuaEntity xunhuaEntity = Main.GetEntityManager().OnSpawn<XunhuaEntity>(callModel);
            xunhuaEntity.duration = model.duration;
        }
    }
}
