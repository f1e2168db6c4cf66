/*
 * Area shapes, marked Serializable, each carrying a Chinese Description label.
 */
namespace Horizon.Model
{
    [System.Serializable]
    public enum ShapeType
    {
        [System.ComponentModel.Description("点")]
        position = -1,

        [System.ComponentModel.Description("圆形")]
        round = 0,

        /// <summary>
        /// Values jump from 0 to 2, so the integer 1 cast to ShapeType matches no named member.
        /// </summary>
        [System.ComponentModel.Description("四分之一矩形")]
        half_halfRectangle = 2,

        [System.ComponentModel.Description("扇形")]
        sector = 3,

        [System.ComponentModel.Description("半矩形")]
        halfRectangle = 4,

        [System.ComponentModel.Description("矩形")]
        rectangle = 5,
    }
}
