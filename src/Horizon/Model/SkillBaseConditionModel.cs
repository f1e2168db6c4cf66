/*
 * Conditions a skill can require before use. Each subclass sets conditionType in its constructor,
 * so code holding a list of base conditions can tell the kinds apart by that field. BloodCondition
 * compares a health percentage with value using compairType, and HasEnemyInAttackRange holds a
 * range.
 */
namespace Horizon.Model
{
    public class SkillBaseConditionModel
    {
        public ConditionType conditionType;
    }

    public class BloodCondition : SkillBaseConditionModel
    {
        //比较条件
        public CompairType compairType;
        //生命值百分比
        public float value;
        public BloodCondition()
        {
            conditionType = ConditionType.blood;
        }
    }
    public class HasEnemyInAttackRange : SkillBaseConditionModel
    {
        public float attackRange;
        public HasEnemyInAttackRange()
        {
            conditionType = ConditionType.HasEnemyInAttackRange;
        }
    }
}
