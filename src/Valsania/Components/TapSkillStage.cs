namespace Valsania.Components
{
	/// <summary>
	/// Stage of a skill released by tapping.
	/// </summary>
	public enum TapSkillStage
	{
		/// <summary>
		/// 不是点击释放的技能状态:等待
		/// </summary>
		Wait,
		/// <summary>
		/// 不是点击释放的技能状态:播放点击时的特效
		/// </summary>
		Tap,
		Play
	}
}
