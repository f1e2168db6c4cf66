namespace Valsania.Manager
{
	/// <summary>
	/// Starts at 1, so 0 is not a valid currency.
	/// </summary>
	public enum CoinType
	{
		/// <summary>
		/// 精石(ES)
		/// </summary>
		jingshi = 1,
		/// <summary>
		/// 赌石(ER)
		/// </summary>
		zuanshi,
		/// <summary>
		/// 金币/游戏币
		/// </summary>
		jinbi,
	}
}
