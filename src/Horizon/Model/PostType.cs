/*
 * A single member, motionBlur 0, so any other integer matches no name.
 */
namespace Horizon.Model
{
    //后期特效类型
    public enum PostType{
        motionBlur = 0
    }
}
