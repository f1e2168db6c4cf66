/*
 * Condition that succeeds when the self team manager holds a target with hp above zero, and copies
 * that target onto the owning character entity; a missing or dead team target makes it fail.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    [TaskCategory("Monster")]
    public class HasChooseTarget : Conditional
    {
        Valsania.Entity.CharacterEntity _fighatbleEntity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!= null)
            {
                _fighatbleEntity = (Valsania.Entity.CharacterEntity)Owner.mBaseEntity;
            }
        }
        public override TaskStatus OnUpdate()
        {
            if (Main.GetSelfTeamManager().target != null && Main.GetSelfTeamManager().target.fightData.hp>0)
            {
                _fighatbleEntity.target = Main.GetSelfTeamManager().target;
                return TaskStatus.Success;
            }
            // On failure the entity's own target is left as it was rather than cleared.
            return TaskStatus.Failure;
        }

    }
}
