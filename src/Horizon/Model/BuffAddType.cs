/*
 * Sets how a reapplied buff stacks: none, add time, refresh time, add value, or both.
 */
using System.ComponentModel;

namespace Horizon.Model
{
    public enum BuffAddType
    {
        [Description("不叠加")]
        None,
        [Description("叠加时间")]
        AddTime,
        [Description("刷新时间")]
        FreshTime,
        [Description("叠加数值")]
        AddValue,
        [Description("叠加时间和数值")]
        AddTimeAndValue,

    }
}
