/*
 * Skill event data naming an effect, its socket and an orientation type (default 0).
 */
namespace Horizon.Model
{
    [System.Serializable]
    public class EffectSkillEventModel : BaseSkillEventModel
    {
        public string effectName;
        public int orientationType = 0;
        public int socket;
    }
}
