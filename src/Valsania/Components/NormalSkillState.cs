/*
 * Normal skill phases Idle, Playing and Wait, numbered 0 to 2.
 */
namespace Valsania.Components
{
	public enum NormalSkillState
	{
		Idle,
		Playing,
		Wait
	}
}
