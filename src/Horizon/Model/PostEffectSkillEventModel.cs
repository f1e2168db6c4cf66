/*
 * Skill event data selecting a post effect type and a motion-blur duration.
 */
namespace Horizon.Model
{
    public class PostEffectSkillEventModel : BaseSkillEventModel {
        public PostType postType;
        public float motionBlurDuration;
    }
}
