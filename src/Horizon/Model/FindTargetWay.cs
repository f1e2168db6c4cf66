namespace Horizon.Model
{
	/// <summary>
	/// none means no target search is done.
	/// </summary>
	public enum FindTargetWay
	{
        none,
        nearest,//最近
        minangle,//最小角度
        nearestToShuijing,//最近距离水晶
	}
}
