/// <summary>
/// 页面状态
/// </summary>
public enum LineState
{
	Show,
	Hiding,
	Hide,
}
