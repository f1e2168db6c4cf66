/*
 * Unit body kinds normal, fly and dun, explicitly numbered 0 to 2.
 */
namespace Horizon.Model
{
    public enum CharacterType
    {
        normal = 0,
        fly = 1,
        dun = 2,
    }
}
