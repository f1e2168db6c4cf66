namespace Horizon.PathFinding
{
    /// <summary>
    /// 寻路移动的状态
    /// </summary>
    public enum ObjectState
    {
        /// <summary>
        /// This is the default value, so a new mover starts idle.
        /// </summary>
        IDLE,//没有在移动
        MOVING,//移动中
        /// <summary>
        /// Update keeps moving in this state exactly as in MOVING.
        /// </summary>
        TO_CLOSED,//快到终点(最后一段)
    }
}
