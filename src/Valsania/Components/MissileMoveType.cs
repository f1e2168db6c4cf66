namespace Valsania.Components
{
    /// <summary>
    /// 子弹移动类型
    /// </summary>
    public enum MissileMoveType
    {
        /// <summary>
        /// 直线
        /// </summary>
        line = 0,
        /// <summary>
        /// 抛物线
        /// </summary>
        parabola,
        /// <summary>
        /// 贝塞尔
        /// </summary>
        bessel
    }
}
