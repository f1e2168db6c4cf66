/*
 * Numbers unit attributes, each with a Chinese label in a Description attribute; most stats come
 * as base, percentage and final triples.
 */
using System.ComponentModel;

namespace Horizon.Model
{
    public enum AttributeType
    {
        /// <summary>
        /// HP starts at -2, so MAX_MP is -1 and MAX_HP_PER is 0.
        /// </summary>
        [Description("血量")]
        HP = -2,
        [Description("最大血量")]
        MAX_MP,

        [Description("血量百分比")]
        MAX_HP_PER,
        [Description("物理攻击")]
        PHYSICS_AP,
        [Description("物理攻击百分比")]
        PHYSICS_AP_PER,
        [Description("物理攻击最终")]
        PHYSICS_AP_FINAL,


        [Description("法术攻击")]
        MAGIC_AP,
        [Description("法术攻击百分比")]
        MAGIC_AP_PER,
        [Description("魔法攻击最终")]
        MAGIC_AP_FINAL,

        [Description("物理防御")]
        PHYSICS_DEF,
        [Description("物理防御百分比")]
        PHYSICS_DEF_PER,
        [Description("物理防御最终")]
        PHYSICS_DEF_FINAL,

        [Description("法术防御")]
        MAGIC_DEF,
        [Description("法术防御百分比")]
        MAGIC_DEF_PER,
        [Description("法术防御最终")]
        MAGIC_DEF_FINAL,

        [Description("暴击点数")]
        CRIT,
        [Description("暴击点数百分比")]
        CRIT_PER,
        [Description("暴击点数最终")]
        CRIT_FINAL,

        [Description("移动速度")]
        SPEED,
        [Description("移动速度百分比")]
        SPEED_PER,
        [Description("移动速度最终")]
        SPEED_FINAL,

        /// <summary>
        /// COUNT is 19, the number of members from MAX_HP_PER to SPEED_FINAL; a range from 0 up to
        /// COUNT leaves out HP and MAX_MP.
        /// </summary>
        COUNT,

        // Set while a unit stands in the front row (ChangeFrontEvent); it lies past COUNT.
        nongdu,
    }
}
