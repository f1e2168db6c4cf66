/*
 * Two laser kinds with explicit values, Normal 0 and Straightline 1.
 */
namespace Horizon.Model
{
    public enum LaserType
    {
        Normal = 0,
        Straightline = 1,
    }
}
