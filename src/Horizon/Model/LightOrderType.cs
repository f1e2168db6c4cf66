/*
 * Five orderings with implicit values, UpAndDown 0 through Random 4.
 */
namespace Horizon.Model
{
    public enum LightOrderType
    {
        UpAndDown,
        DownAndUp,
        LeftAndRight,
        RightAndLeft,
        Random
    }
}
