/// <summary>
/// 战斗属性数组(FightData.fightData)的下标. Each stat is a group of three: the base value, its
/// percent transform, and the result base * (transform + 100)% that FightData.refreshFightPerData
/// writes; the same slots as Horizon.Model.AttributeType (slot 0 is its MAX_HP_PER, which FightData
/// doesn't name). FightData.Calculate reads 3/6 as attack, 9/12 as defence and 15 as crit chance.
/// </summary>
public enum CharacterDataType
{
    AD_Addition = 1,//物理攻击
    AD_Transformation = 2,
    AD = 3,

    Intelligence_Addition = 4,//法术攻击
    Intelligence_Transformation = 5,
    Intelligence_Basic_Result = 6,

    AP_Addition = 7,//物理防御
    AP_Transformation = 8,
    AP = 9,

    Inner_Power_Addition = 10,//法术防御
    Inner_Power_Transformation = 11,
    Inner_Power_Basic_Result = 12,

    InnerPower = 13,//暴击
    Stamina_Transformation = 14,
    StaminaValue = 15,

    Power_Addition = 16,//移动速度
    Power_Transformation = 17,
    Movement_Speed_Percentage = 18,

    /// <summary>
    /// Size of the attribute array: it also holds AttributeType.nongdu (20), which lies past COUNT.
    /// </summary>
    Length = 21,
}
