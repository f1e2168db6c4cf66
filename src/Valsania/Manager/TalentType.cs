/*
 * Numbers talents from 0 without gaps, each with a Chinese Description label. The eleven general
 * talents come first, then the eleven awakening talents, and Count follows them.
 */
using System.ComponentModel;

namespace Valsania.Manager
{
    /// <summary>
    /// 天赋类型
    /// </summary>
    public enum TalentType
    {
        [Description("自愈")]
        SelfCureTalent = 0,
        [Description("嘲讽")]
        SneerTalent,
        [Description("重生")]
        RebirthTalent,
        [Description("暴击减速")]
        CritSlowTalent,
        [Description("斗志")]
        FightingTalent,
        [Description("嗜血")]
        BloodThirstyTalent,
        [Description("根性")]
        RootTalent,
        [Description("冷却减免")]
        CDCoolDownTalent,
        [Description("暴击强化")]
        AddCritTalent,
        [Description("飞行克制")]
        ControlFlyTalent,
        /// <summary>
        /// ControlShieldTalent, at 10, is the last general talent; the awakening talents run from
        /// 11 to 21.
        /// </summary>
        [Description("盾牌克制")]
        ControlShieldTalent,

        //觉醒天赋
        [Description("剑士觉醒")]
        JSAwakeTalent,
        [Description("地龙者觉醒")]
        DLZAwakeTalent,
        [Description("飞龙战士觉醒")]
        FLZSAwakeTalent,
        [Description("弓手觉醒")]
        GSAwakeTalent,
        [Description("枪手觉醒")]
        QSAwakeTalent,
        [Description("白魔法师觉醒")]
        BMFSAwakeTalent,
        [Description("召唤师觉醒")]
        ZHSAwakeTalent,
        [Description("远古巫灵觉醒")]
        YGWLAwakeTalent,
        [Description("骑龙法师觉醒")]
        QLFSAwakeTalent,
        [Description("猎人觉醒")]
        LRAwakeTalent,
        [Description("龙骑士觉醒")]
        LQSAwakeTalent,
        /// <summary>
        /// Count is 22, the number of talents above, since the values run unbroken from 0.
        /// </summary>
        Count


    }
}
