/*
 * Four lowercase members with explicit values, forward 0 to target 3.
 */
namespace Horizon.Model
{
    //朝向目标的移动类型
    public enum MoveTowardsType
    {
        forward = 0,
        nearest = 1,
        random = 2,
        target =  3,
    }
}
