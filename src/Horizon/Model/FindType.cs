namespace Horizon.Model
{
	/// <summary>
	/// Rule used to pick a target.
	/// </summary>
	public enum FindType
	{
		Nearest,//最近
		Random,//随机
	}
}
