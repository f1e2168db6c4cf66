/// <summary>
/// Five hero kinds, each given an explicit value from 0 to 4.
/// </summary>
public enum EHeroType
{
	lingzhun01 = 0,
	douluo01 = 1,
	guisha01 = 2,
	wuhuang01 = 3,
	yaoshi01 = 4,
}
