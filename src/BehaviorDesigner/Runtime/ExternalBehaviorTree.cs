/*
 * Serializable behavior tree asset type that adds nothing to ExternalBehavior beyond an empty
 * constructor.
 */
using BehaviorDesigner.Runtime.Tasks;
using System;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class ExternalBehaviorTree : ExternalBehavior
    {
        public ExternalBehaviorTree()
        {
            
        }
    }
}
