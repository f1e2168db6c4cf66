/*
 * Skill event data with an enemy type, a duration and a list of socket IDs.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    [System.Serializable]
    public class DivideBodySkillEventModel : BaseSkillEventModel
    {
        public int enemyType;
        public float duration;
        public List<int> socketList = new List<int>();

    }
}
