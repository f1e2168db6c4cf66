/*
 * Four task kinds with implicit values, FINISH_LEVEL 0 to WATCH_MOVIE 3.
 */
namespace Horizon.Model
{
    public enum TaskType
    {
        FINISH_LEVEL,
        KILL_ENEMY, //击杀敌人
        STRENGTHEN, //强化
        WATCH_MOVIE,
    }
}
