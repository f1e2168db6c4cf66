/*
 * Skill event data holding only the wait time before the flight.
 */
namespace Horizon.Model
{
    public class FlyToEnemyWithJihuoSkillEventModel : BaseSkillEventModel
    {
        public float flyWaitTime;
    }
}
