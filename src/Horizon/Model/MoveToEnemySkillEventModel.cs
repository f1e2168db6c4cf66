/*
 * Skill event data for moving to an enemy or the player, with a duration and a front-position
 * flag.
 */
namespace Horizon.Model
{
    public class MoveToEnemySkillEventModel : BaseSkillEventModel
    {
        public bool isMoveToPlayer;
        public float moveDuration;
        public bool moveTofront;
    }
}
