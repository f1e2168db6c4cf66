/*
 * Skill event that sets whether the caster can be attacked. When targeting is turned off, it also
 * removes the caster from the own team's selection.
 */
using Valsania.Entity;
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Components
{
    public class SetCanBeAttackEvent : BaseSAEvent
    {
        public SetCanBeAttackEvent()
        {
            skillEventType = SkillEventType.SetCanBeAttack;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            SetCanBeAttackSkillEventModel setCanBeAttackSkillEventModel = model as SetCanBeAttackSkillEventModel;
            _entity.characterInfo.canBeAttack = setCanBeAttackSkillEventModel.canbeAttack;
            if (setCanBeAttackSkillEventModel.canbeAttack == false)
            {
                // The cast means this branch requires the caster to be an EnemyEntity; any other
                // entity type throws InvalidCastException.
                Main.GetSelfTeamManager().ClearSelectEntity((EnemyEntity)_entity);
            }
        }
    }
}
