/*
 * Parent task that reports a limit of one child through MaxChildren and otherwise keeps ParentTask
 * behavior.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=23")]
    [TaskIcon("{SkinColor}EntryIcon.png")]
    public class EntryTask : ParentTask
    {
        public EntryTask()
        {
            
        }
        public override int MaxChildren()
        {
            return 1;
        }
    }
}
