/// <summary>
/// 滚动方向
/// </summary>
public enum ScrollDir
{
    Horizontal,
    Vertical,
}
