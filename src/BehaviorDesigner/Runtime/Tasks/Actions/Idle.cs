/*
 * Behavior tree action that stores the owner's entity as a CharacterEntity when the task wakes.
 * Each time the task starts, it asks that entity to play its idle animation. OnUpdate is not
 * overridden here, so the status it reports comes from the base Action.
 */
using UnityEngine;
using Valsania.Entity;
using Valsania.Manager;

namespace BehaviorDesigner.Runtime.Tasks.Actions
{
    [TaskDescription("Returns a TaskStatus of running. Will only stop when interrupted or a conditional abort is triggered.")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=112")]
    [TaskIcon("{SkinColor}IdleIcon.png")]
    public class Idle : Action
    {
        CharacterEntity _fighatbleEntity;
        public Idle()
        {

        }

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                // The cast throws if the owner entity is not a CharacterEntity. OnStart reads this
                // field without a null check, so OnAwake must have found an entity first.
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
               
            }
        }
        public override void OnStart()
        {
            base.OnStart();
            // Skipped in DeadState, so the idle animation does not replace what plays there.
            if (_fighatbleEntity.state!=StateType.DeadState) {
                _fighatbleEntity.PlayIdleAnimation(true);
            }
            
        }
    }
}
