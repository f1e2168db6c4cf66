/*
 * For enemy owners, sets the target to the team manager's shuijingEntity; the target of any other
 * owner is left as it was.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class GetShuijingAsTarget : Action {
        private CharacterEntity _fighatbleEntity;

        public GetShuijingAsTarget()
        {
            
        }

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!=null) {
                _fighatbleEntity=(CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override TaskStatus OnUpdate() {
            if (_fighatbleEntity.isEnemy) {
                _fighatbleEntity.target = Main.GetSelfTeamManager().shuijingEntity;
            }
            // Success is returned in either case, so a non-enemy owner passes through without
            // getting a new target.
            return TaskStatus.Success;
        }
    }
}
