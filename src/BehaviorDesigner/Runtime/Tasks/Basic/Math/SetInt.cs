/*
 * Behavior tree action that copies the shared intValue into storeResult on every update and always
 * succeeds, overwriting whatever storeResult held.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.Math
{
    [TaskCategory("Basic/Math")]
    [TaskDescription("Sets an int value")]
    public class SetInt : Action
    {
        [Tooltip("The int value to set")]
        public SharedInt intValue;
        [Tooltip("The variable to store the result")]
        public SharedInt storeResult;

        public override TaskStatus OnUpdate()
        {
            storeResult.Value = intValue.Value;

            return TaskStatus.Success;
        }

        /// <summary>
        /// Reset clears both shared values, so a reset task copies zero until intValue is set
        /// again.
        /// </summary>
        public override void OnReset()
        {
            intValue.Value = 0;
            storeResult.Value = 0;
        }
    }
}
