/*
 * Debugging action that writes the shared text to the Unity console and succeeds on the same
 * update. It logs as an error when logError is set. OnReset sets both fields back to an empty
 * string and false through the shared variables' implicit conversions.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Actions
{
    [TaskDescription("Log is a simple task which will output the specified text and return success. It can be used for debugging.")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=16")]
    [TaskIcon("{SkinColor}LogIcon.png")]
    public class Log : Action
    {
        [Tooltip("Text to output to the log")]
        public SharedString text;
        [Tooltip("Is this text an error?")]
        public SharedBool logError;

        public override void OnAwake()
        {
            base.OnAwake();
        }
        public override void OnStart()
        {
            base.OnStart();
        }

        public override TaskStatus OnUpdate()
        {
            if (logError.Value)
            {
                Debug.LogError(text);
            }
            else
            {
                Debug.Log(text);
            }

            // Success is returned on the first tick whichever branch logged, so the task never
            // stays running.
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
            text = string.Empty;
            logError = false;
        }
    }
}
