/*
 * Skill event data for attacks inside the box minX..maxX, minY..maxY. It holds a total duration, a
 * min/max duration pair, an effect path, a hit radius and percent, on-hit buffs, and knockback and
 * hit-effect data.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    public class AreaRandomAttackSkillEventModel : BaseSkillEventModel
    {
        public float duration;
        public float minX;
        public float maxX;
        public float minY;
        public float maxY;
        public float minDuration;
        public float maxDuration;
        public string effectPath;
        public float radius;
        public float hitPercent;
        public List<BuffRateInfo> hitBuffIDList = new List<BuffRateInfo>();
        public BeatenModel beatenInfo = new BeatenModel();
        public BeatenEffectModel beatenEffectInfo = new BeatenEffectModel();
    }
}
