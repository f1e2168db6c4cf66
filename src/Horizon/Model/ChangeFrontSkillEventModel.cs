/*
 * Skill event data that carries only a duration for this change.
 */
namespace Horizon.Model
{
    public class ChangeFrontSkillEventModel : BaseSkillEventModel {
        public float duration;
    }
}
