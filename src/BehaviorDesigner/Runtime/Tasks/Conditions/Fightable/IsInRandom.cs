/*
 * Succeeds with roughly range.Value percent chance per tick. A float in [0,100] is drawn, so a
 * range of 25 passes about a quarter of calls, and 0 or less never passes.
 */
namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    using BehaviorDesigner.Runtime.Tasks;
    using UnityEngine;

    public class IsInRandom : Conditional
    {
        public SharedFloat range;
        public override TaskStatus OnUpdate()
        {
            if (Random.Range(0f,100f) < range.Value)
            {
                return TaskStatus.Success;
            }else
            {
                return TaskStatus.Failure;
            }
        }

    }
}
