/*
 * Object-drawer attribute holding an int minimum and maximum; the constructor stores both as
 * given, with no ordering check.
 */
namespace BehaviorDesigner.Runtime.ObjectDrawers
{
    using BehaviorDesigner.Runtime.Tasks;

    public class IntSliderAttribute : ObjectDrawerAttribute
    {
        public int min;
        public int max;

        public IntSliderAttribute(int min, int max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
