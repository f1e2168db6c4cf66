/*
 * Two placement enums: PositionType picks how a position is measured, and SocketPositionType names
 * body points with implicit values from foot 0 up to head 4, each with a Chinese Description
 * label.
 */
namespace Horizon.Model
{
    public enum PositionType
    {
        socket = 0, //插座
        position = 1, //绝对距离，无视目标大小
        target = 2, //相对距离，由目标大小来决定
        tapPosition = 3, //点击位置riu距离
        staticPosition = 4 //固定数值
    }

    public enum SocketPositionType
    {
        [System.ComponentModel.Description("脚")]
        foot,
        [System.ComponentModel.Description("腿")]
        leg, 
        [System.ComponentModel.Description("腰")]
        waist, 
        [System.ComponentModel.Description("胸")]
        chest, 
        [System.ComponentModel.Description("头")]
        head, 
    }
}
