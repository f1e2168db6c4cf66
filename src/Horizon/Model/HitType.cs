namespace Horizon.Model
{
    /// <summary>
    /// 伤害类型
    /// </summary>
    public enum HitType
    {
        once, //一次性伤害，如子弹，暴击类的
        duration, //持续性伤害，如持续的攻击
    }
}
