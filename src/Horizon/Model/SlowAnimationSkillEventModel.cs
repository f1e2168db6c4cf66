/*
 * Skill event data for slowing animation to a speed for a duration.
 */
namespace Horizon.Model
{
    public class SlowAnimationSkillEventModel : BaseSkillEventModel {
        public float speed;
        public float duration;
    }
}
