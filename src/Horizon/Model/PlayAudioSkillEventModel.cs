/*
 * Skill event data holding the path of the audio to play.
 */
namespace Horizon.Model
{
    public class PlayAudioSkillEventModel : BaseSkillEventModel
    {
        public string audioPath;
    }
}
