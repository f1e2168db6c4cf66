/*
 * When the skill event starts, this spawns an area random attack entity at the owner's current
 * position. It passes the event model and owner through an AraEntityModel with an empty path and a
 * fresh ID.
 */
using Horizon.Model;
using Valsania.Entity;

namespace Valsania.Components
{
    public class AreaRandomAttackEvent : BaseSAEvent
    {
        public AreaRandomAttackEvent()
        {
            skillEventType = SkillEventType.AreaRandomAttack;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            AreaRandomAttackSkillEventModel model = this.model as AreaRandomAttackSkillEventModel;
            AraEntityModel areaModel = new AraEntityModel();
            areaModel.path = string.Empty;
            areaModel.attackSkillEventModel = model;
            areaModel.owner = _entity;
            areaModel.id = Main.GetEntityManager().CreateID();
            areaModel.position = _entity.GetPosition();
            Main.GetEntityManager().OnSpawn<AreaRandomAttackEntity>(areaModel);
        }
    }
}
