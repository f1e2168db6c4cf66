/*
 * Defines the direct-attack skill event and the area shapes other events reuse.
 * AttackSkillEventModel holds a hit shape, hit type, duration, target-count rules, knockback data,
 * a repeat count, and a nested list of further skill events, so events can contain events. Each
 * BaseShapeInfo subclass that has a constructor sets aoeShapeType there. Code holding only the
 * base type can read that field to tell which subclass, and so which size fields, it has.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    [System.Serializable]
    public class AttackSkillEventModel : BaseSkillEventModel
    {
        public float deltaDistance = 0;
        /// <summary>
        /// No initializer, so this is null until a shape is assigned.
        /// </summary>
        public BaseShapeInfo areaShapeInfo;
        public HitType hitType;
        public float duration;
        public float drinkBloodPercent;
        /// <summary>
        /// rate and percent both default to 1 rather than 0.
        /// </summary>
        public float rate = 1;

        public HitAmountsInfo hitAmountsInfo = new HitAmountsInfo();
        public BeatenModel beatenInfo = new BeatenModel();
        public BeatenEffectModel beatenEffectInfo = new BeatenEffectModel();

        //连续打击数
        public int hitCount = 1;
        public float percent = 1;

        /// <summary>
        /// Starts empty. Entries list which TargetType kinds the attack may hit.
        /// </summary>
        public List<TargetType> targetTypeList = new List<TargetType>();
        //打中角色的时候释放的技能
        public List<BaseSkillEventModel> hitEventList = new List<BaseSkillEventModel>();
    }

    /// <summary>
    /// Target-count rules shared by attack, area and missile events. The maximum is split into
    /// separate PVP and PVE caps.
    /// </summary>
    public class HitAmountsInfo
    {
        //数量类型
        public AttackAmountsType attackAmountsType;
        //需要多少数量，如果不够，剩余部分有boss or 其他
        public int numbers;
        //找到的目标最大数量上限
        //达到上限后，未达到的用target或者enemy补上
        public int pvpMaxNumber;
        public int pveMaxNumber;
    }

    [System.Serializable]
    public class BaseShapeInfo
    {
        /// <summary>
        /// The base default is ShapeType.position. TriangleShape and CircularringShape define no
        /// constructor, so their instances keep this value.
        /// </summary>
        public ShapeType aoeShapeType = ShapeType.position;
    }

    [System.Serializable]
    public class RoundShape : BaseShapeInfo
    {
        public float radius;
        /// <summary>
        /// The constructor marks the instance as ShapeType.round so readers of the base field can
        /// pick radius.
        /// </summary>
        public RoundShape()
        {
            aoeShapeType = ShapeType.round;
        }
    }

    [System.Serializable]
    public class TriangleShape : BaseShapeInfo
    {
        public float halfAngle;
        public float length;
    }

    [System.Serializable]
    public class HalfHalfRectangleShape : BaseShapeInfo
    {
        public float length;
        public float width;
        public HalfHalfRectangleShape()
        {
            aoeShapeType = ShapeType.half_halfRectangle;
        }
    }
    [System.Serializable]
    public class HalfRectangleShape : BaseShapeInfo
    {
        public float length;
        public float width;

        public HalfRectangleShape()
        {
            aoeShapeType = ShapeType.halfRectangle;
        }
    }

    [System.Serializable]
    public class RectangleShape : BaseShapeInfo
    {
        public float length;
        public float width;
        public RectangleShape()
        {
            aoeShapeType = ShapeType.rectangle;
        }
    }
    [System.Serializable]
    public class SectorShape : BaseShapeInfo
    {
        public float halfAngle;
        public float radius;
        public SectorShape()
        {
            aoeShapeType = ShapeType.sector;
        }
    }
    /// <summary>
    /// Ring bounded by minRadius and maxRadius. It has no constructor, so aoeShapeType is left at
    /// the base default.
    /// </summary>
    public class CircularringShape : BaseShapeInfo {
        public float maxRadius;
        public float minRadius;
    }
}
