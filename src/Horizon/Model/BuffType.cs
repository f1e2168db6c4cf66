using System.ComponentModel;

namespace Horizon.Model
{
	/// <summary>
	/// Buff category.
	/// </summary>
	public enum BuffType
	{
		[Description("属性类")]
		Attribute, //属性类
		[Description("光环类")]
		Halo, //光环类
		[Description("免疫类")]
		Immune, //免疫类
		[Description("护盾类")]
		Shield, //护盾类
		[Description("控制类")]
		State, //控制类
		[Description("清除类")]
		Clear, //清除类
	}
}
