namespace Horizon.Model
{
    /// <summary>
    /// Values are explicit, so stored numbers keep their meaning if members move.
    /// </summary>
    public enum StateBuffType
    {
        Control = 0, //眩晕,冰冻,睡眠
        Silence = 1, //禁魔,禁技
        Curse = 2,

        DamageAddBlood = 3, //伤害加血
        BreakDun = 4, //破盾
        ImmuneBack = 5, //免疫击退
    }
}
