/*
 * On start, clears characterInfo.isZuanchu and plays the skill numbered skillId with true as the
 * second argument. Zuanchu does the same but sets the flag. The flag is written before the
 * PlaySkill call.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class Zuanru : Action {
        public SharedInt skillId;

        private CharacterEntity _fighatbleEntity;

        public Zuanru()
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
            _fighatbleEntity.characterInfo.isZuanchu = false;
            _fighatbleEntity.PlaySkill(skillId.Value, true);
        }
    }
}
