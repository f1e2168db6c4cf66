/*
 * Succeeds with roughly xunhuaPercent percent chance, reading that value from the talent manager
 * on every tick. A value of 30 passes about three in ten calls, and 0 or less never passes.
 */
namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    using BehaviorDesigner.Runtime.Tasks;
    using UnityEngine;

    public class IsInXunhuaPercent : Conditional
    {
        public override TaskStatus OnUpdate()
        {
            if (Random.Range(0f,100f) < Main.GetTalentManager().xunhuaPercent)
            {
                return TaskStatus.Success;
            }else
            {
                return TaskStatus.Failure;
            }
        }

    }
}
