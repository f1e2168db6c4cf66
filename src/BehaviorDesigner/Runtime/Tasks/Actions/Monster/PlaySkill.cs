/*
 * When the task starts, asks the owner entity to play the skill numbered skillID, passing false as
 * the second argument. OnUpdate is not overridden, so the status comes from the base Action.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class PlaySkill : Action
    {
        private CharacterEntity _fighatbleEntity;

        public SharedInt skillID;

        public PlaySkill()
        {

        }

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
            }
        }
        public override void OnStart()
        {
            base.OnStart();
            _fighatbleEntity.PlaySkill(skillID.Value, false);
        }
    }
}
