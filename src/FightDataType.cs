/// <summary>
/// 护盾在战斗属性数组(FightData.fightData)里的下标: the base defence slots (physical 7, magic 10),
/// which refreshFightPerData turns into the defence FightData.Calculate subtracts. A huge value
/// leaves every hit at the minimum damage of 1; a small one lets the character be hurt again.
/// </summary>
public enum FightDataType
{
    Shield = 7,//物理防御
    HalfShield = 10,//法术防御
}
