namespace uTools
{

    /// <summary>
    /// 播放动画的方向类型
    /// </summary>
	public enum Direction
    {
        /// <summary>
        /// 反向
        /// </summary>
        Reverse = -1,

        /// <summary>
        /// 自动根据反向或正向的状态来切换播放方向
        /// </summary>
        Toggle = 0,

        /// <summary>
        /// 正向        
        /// </summary>
        Forward = 1
    }

    /// <summary>
    /// 循环模式
    /// </summary>
	public enum LoopStyle {

        /// <summary>
        /// 播放1次
        /// </summary>
        Once,

        /// <summary>
        /// 循环播放
        /// </summary>
		Loop,

        /// <summary>
        /// pingpong
        /// </summary>
        PingPong
    }

    /// <summary>
    /// 触发类型
    /// </summary>
	public enum Trigger
    {
        /// <summary>
        /// 当鼠标移入时
        /// </summary>
        OnPointerEnter,

        /// <summary>
        /// 当鼠标按下时
        /// </summary>
        OnPointerDown,

        /// <summary>
        /// 当鼠标单击时
        /// </summary>
        OnPointerClick,

        /// <summary>
        /// 当鼠标抬起时
        /// </summary>
        OnPointerUp,

        /// <summary>
        /// 当鼠标移出时
        /// </summary>
        OnPointerExit

    }

}
