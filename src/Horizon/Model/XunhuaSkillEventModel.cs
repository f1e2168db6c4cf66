/*
 * Skill event data holding only a duration.
 */
namespace Horizon.Model
{
    public class XunhuaSkillEventModel : BaseSkillEventModel {
        public float duration;
    }
}
