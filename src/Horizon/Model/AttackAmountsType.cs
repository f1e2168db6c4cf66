namespace Horizon.Model
{
    /// <summary>
    /// How attack targets are picked.
    /// </summary>
    public enum AttackAmountsType
    {
        all, //目标选择全敌方队伍
        random, //随机选择一个敌人
        nearest, //距离当前主将最近的一个敌方目标
        farest, //距离敌人列队最远的一个目标
        target, //用来做OnAttack时使用给IDamage设置攻击目标
    }
}
