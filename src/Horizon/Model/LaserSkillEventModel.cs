/*
 * Skill event data for a laser fired from a socket. It holds the laser type, a target count, a hit
 * percent, an optional target pause and a hit effect.
 */
namespace Horizon.Model
{
    public class LaserSkillEventModel : BaseSkillEventModel {
        public string laserName;
        public int socketId;
        public LaserType laserType;
        public int targetCount;
        public float hitPercent;

        public bool isTargetPause;
        public float pauseDuration;

        public BeatenEffectModel beatenEffectInfo = new BeatenEffectModel();
    }
}
