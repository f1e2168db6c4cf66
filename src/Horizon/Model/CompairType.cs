namespace Horizon.Model
{
	/// <summary>
	/// Direction of a comparison.
	/// </summary>
	public enum CompairType
	{
		Greater, //比较>
		Less, //比较<
	}
}
