namespace Horizon.Model
{
    /// <summary>
    /// Values are explicit; still is zero, the default for an unset field.
    /// </summary>
    public enum MoveType
    {
        still = 0, //停着
        line = 1,
        size = 2,
        rotate = 3,
        
    }
}
