/*
 * Skill event data swapping in replacement normal-skill and skill ID lists for a duration.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    [System.Serializable]
    public class ChangeSkillEventModel : BaseSkillEventModel
    {
        public List<int> normalSkillIDList = new List<int>();
        public List<int> skillIDList = new List<int>();
        public float duration;
    }
}
