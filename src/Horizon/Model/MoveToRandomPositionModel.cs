/*
 * Skill event data for moving to a point inside xMin..xMax, yMin..yMax. It has a movement kind and
 * a flag for random fly targets.
 */
namespace Horizon.Model
{
    public class MoveToRandomPositionModel : BaseSkillEventModel {
        public bool isToPosition;
        //飞行类型，moveToTarget 走   flying就是飞往
        public MoveTowardsType targetType;
        //飞往时，是否随机目标点
        public bool flyingRandom;
        public float xMin;
        public float xMax;
        public float yMin;
        public float yMax;
    }
}
