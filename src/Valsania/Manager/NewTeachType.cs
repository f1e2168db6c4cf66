/*
 * Numbers the tutorial steps from teach_1 at 0 to Teach_12 at 11. All but teach_4 and teach_5
 * carry a Chinese Description label, and Count, at 12, equals the number of steps.
 */
using System.ComponentModel;

namespace Valsania.Manager
{
    public enum NewTeachType
    {
        [Description("点击殿堂")]
        teach_1,
        [Description("进入关卡")]
        teach_2,
        [Description("游戏介绍")]
        teach_3,

        teach_4,
        teach_5,

        [Description("主角释放技能")]
        teach_6,
        [Description("召唤白魔法师")]
        Teach_7,
        [Description("白魔法师使用技能")]
        Teach_8,
        [Description("召唤枪手")]
        Teach_9,
        [Description("枪手使用技能")]
        Teach_10,
        [Description("召唤猎人")]
        Teach_11,
        [Description("猎人使用技能")]
        Teach_12,

        Count,
    }
}
