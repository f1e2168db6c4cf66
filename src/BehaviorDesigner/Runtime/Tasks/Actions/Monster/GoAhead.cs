/*
 * Calls GoAhead on the owner entity on every update when the owner is an enemy, and always
 * succeeds. A non-enemy owner therefore does nothing but still passes.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class GoAhead : Action {
        private CharacterEntity _fighatbleEntity;

        public GoAhead()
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
                _fighatbleEntity.GoAhead();
            }
            return TaskStatus.Success;
        }
    }
}
