namespace Valsania.Components
{
    /// <summary>
    /// 被击后的位移类型
    /// </summary>
    public enum BeatenMoveType
    {
        /// <summary>
        /// 不位移
        /// </summary>
        NOT_MOVE = 0,
        /// <summary>
        /// 被攻击后 后退
        /// </summary>
        BACK = 1,
        /// <summary>
        /// 被攻击后 吸附到某个角色
        /// </summary>
        ATTRACT = 2,
        /// <summary>
        /// 被攻击后 击飞到8个方向中的一个
        /// </summary>
        BREAK_UP = 3,
    }
}
