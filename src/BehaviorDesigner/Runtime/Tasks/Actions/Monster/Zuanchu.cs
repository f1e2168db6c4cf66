/*
 * On start, sets the owner's characterInfo.isZuanchu flag to true and plays the skill numbered
 * skillId with true as the second argument. Zuanru is the same task but sets the flag to false.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class Zuanchu : Action {
        public SharedInt skillId;

        private CharacterEntity _fighatbleEntity;

        public Zuanchu()
        {
            
        }

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!=null) {
                _fighatbleEntity=(CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override void OnStart()
        {
            _fighatbleEntity.characterInfo.isZuanchu = true;
            _fighatbleEntity.PlaySkill(skillId.Value, true);
        }
    }
}
