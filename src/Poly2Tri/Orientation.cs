namespace Poly2Tri
{
    /// <summary>
    /// 三角形方向定义
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// 顺时针（CW: Clockwise）
        /// </summary>
        CW,
        /// <summary>
        /// 反时针（CCW: CounterClockwise）
        /// </summary>
        CCW,
        /// <summary>
        /// 共线的（Collinear）
        /// </summary>
        Collinear
    };
}
