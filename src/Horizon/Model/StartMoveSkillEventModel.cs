/*
 * Skill event data holding only the speed for the move start.
 */
namespace Horizon.Model
{
    public class StartMoveSkillEventModel : BaseSkillEventModel {
        public float speed;
    }
}
