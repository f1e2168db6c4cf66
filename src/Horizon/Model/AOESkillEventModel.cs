/*
 * Data for an area skill event: where the area is placed (PositionInfo), what shape it has
 * (BaseShapeInfo), how many targets it picks, knockback and hit-effect settings, repeated-hit
 * timing, buffs applied on hit, and a list of movement steps. Every nested info object and list is
 * created with the model, so on a new instance they are never null. areaShapeInfo has no
 * initializer and stays null until assigned.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    [System.Serializable]
    public class AOESkillEventModel : BaseSkillEventModel
    {
        public string alertArea;
        public float effectDelayTime;
        public string areaName;
        //技能区域
        public BaseShapeInfo areaShapeInfo;
        public PositionInfo areaPositionInfo = new PositionInfo();
        public float deltaDistance;
        public float delayTime;

        public HitAmountsInfo hitAmountsInfo = new HitAmountsInfo();
        public BeatenModel beatenInfo = new BeatenModel();
        public BeatenEffectModel beatenEffectInfo = new BeatenEffectModel();

        public HitInfo hitInfo = new HitInfo();
        
        public List<TargetType> targetTypeList = new List<TargetType>();

        public List<BuffRateInfo> hitBuffIDList = new List<BuffRateInfo>();

        /// <summary>
        /// Holds BaseMoveInfo subclasses (StillInfo, LineMoveInfo, SizeInfo, RotateMoveInfo). Each
        /// entry carries its moveType and a time.
        /// </summary>
        public List<BaseMoveInfo> moveInfoList = new List<BaseMoveInfo>();
    }

    /// <summary>
    /// Pairs a buff ID with the chance of applying it. The default of 100 is the top of the stated
    /// range.
    /// </summary>
    public class BuffRateInfo {
        public int buffID;
        //1-100
        public float rate = 100;
    }
    
    /// <summary>
    /// Describes where an area or summoned object is anchored and how a reference target is chosen.
    /// It is shared by AOESkillEventModel and CallBeatenObjectSkillEventModel.
    /// </summary>
    [System.Serializable]
    public class PositionInfo
    {
        public PositionType positionType;
        //以自身作为圆心
        //当前distance 和 angle 仅用于预警特效
        public float originalDistance;
        public float originalAngle;
        public int index;

        /// <summary>
        /// Starts at -1 rather than the int default of 0.
        /// </summary>
        public int socketID = -1;
        /// <summary>
        /// The reference target defaults to the nearest candidate.
        /// </summary>
        public AttackAmountsType findTargetType = AttackAmountsType.nearest;
        //是否使用战斗选中的对象作为参考点
        public bool useSelected = true;
    }
    /// <summary>
    /// Base of the movement steps. moveType and time are common to every step kind.
    /// </summary>
    public class BaseMoveInfo {
        public MoveType moveType;
        public float time;
    }

    /// <summary>
    /// Adds no fields. Only its class and moveType set it apart from the other steps.
    /// </summary>
    public class StillInfo: BaseMoveInfo {
        
    }

    public class LineMoveInfo : BaseMoveInfo
    {
        //方向 以owner为参照
        public float angle;
        //在angle方向上的速度
        public float speed;
        //是否运动到hit成功后终止
        public bool isFinishWhenAttack;
        public MoveTowardsType moveTowardsType;
        public int index;
    }

    public class SizeInfo : BaseMoveInfo
    {
        public float deltaRadius;
    }

    public class RotateMoveInfo : BaseMoveInfo
    {
        public bool byOwner;
        public float angleSpeed;
    }
    /// <summary>
    /// Settings for repeated hit checks and life drain. percent defaults to 1.
    /// </summary>
    public class HitInfo {
        public float drinkBloodPercent;
        public string drinkBloodEffect;
        //连续判定次数
        public int hitCount;
        //每次判定间隔
        public float hitInterval;
        //不需要设
        public float percent = 1;
    }
}
