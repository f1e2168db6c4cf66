/*
 * Conditions to test: blood level, or an enemy within attack range.
 */
namespace Horizon.Model
{
    public enum ConditionType
    {
        blood = 0,//血量
        HasEnemyInAttackRange = 1,//攻击范围内有敌人     
    }
}
