/*
 * Calls DoInterrupt on every Interrupt task in the list, passing Success when interruptSuccess is
 * set and Failure otherwise, and then succeeds itself. OnReset sets the list to null and
 * interruptSuccess back to false.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Actions
{
    [TaskDescription("Perform the actual interruption. This will immediately stop the specified tasks from running and will return success or failure depending on the value of interrupt success.")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=17")]
    [TaskIcon("{SkinColor}PerformInterruptionIcon.png")]
    public class PerformInterruption : Action
    {
        [Tooltip("The list of tasks to interrupt. Can be any number of tasks")]
        public Interrupt[] interruptTasks;
        [Tooltip("When we interrupt the task should we return a task status of success?")]
        public SharedBool interruptSuccess;

        public override TaskStatus OnUpdate()
        {
            // The array must be assigned before an update runs; after OnReset it is null and
            // reading Length would throw.
            for (int i = 0; i < interruptTasks.Length; ++i)
            {
                // The shared value is read again on each call, so every listed task gets the same
                // status.
                interruptTasks[i].DoInterrupt(interruptSuccess.Value ? TaskStatus.Success : TaskStatus.Failure);
            }
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
            interruptTasks = null;
            interruptSuccess = false;
        }
    }
}
