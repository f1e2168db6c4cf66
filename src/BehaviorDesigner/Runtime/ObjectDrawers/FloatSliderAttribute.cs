/*
 * Object-drawer attribute holding a float minimum and maximum; the constructor stores both as
 * given, with no ordering check.
 */
namespace BehaviorDesigner.Runtime.ObjectDrawers
{
    using BehaviorDesigner.Runtime.Tasks;

    public class FloatSliderAttribute : ObjectDrawerAttribute
    {
        public float min;
        public float max;

        public FloatSliderAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
