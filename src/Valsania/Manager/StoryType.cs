/*
 * Numbers story scenes: Enter at 0, then four boss stories at 1 to 4.
 */
namespace Valsania.Manager
{

    public enum StoryType
    {
        Enter = 0,
        FengBoss = 1,
        HuoBoss = 2,
        BingBoss = 3,
        TuBoss = 4,
    }
}
