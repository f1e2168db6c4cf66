/*
 * Skill event that adds buffs. Each BuffItemInSkillEvent entry gives a search radius, a target
 * count, a TargetType filter and the buff ID to add.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    [System.Serializable]
    public class AddBuffSkillEventModel : BaseSkillEventModel
    {
        public List<BuffItemInSkillEvent> buffList = new List<BuffItemInSkillEvent>();
    }

    public class BuffItemInSkillEvent
    {
        public float radius;
        public int numbers;
        //搜索条件
        public TargetType targetType;
        //添加buff
        public int buffID;
    }
}
