/*
 * Countdown that subtracts frame time from the shared startTime on each update. It fails while the
 * value is still positive and succeeds once the value reaches zero or below.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Common")]
    public class StartTimer : Action {
        public SharedFloat startTime;

        private CharacterEntity _fighatbleEntity;

        public StartTimer()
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
            // The shared value itself is reduced and never restored here. With 0.5 and frames of
            // 0.2 seconds, the task fails twice and then succeeds.
            startTime.Value -= Time.deltaTime;
            if (startTime.Value > 0) {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }
    }
}
