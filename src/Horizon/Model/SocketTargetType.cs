/*
 * Two choices with explicit values, target 0 and self 1.
 */
namespace Horizon.Model
{
    public enum SocketTargetType
    {
        target = 0, 
        self =  1, 
    }
}
