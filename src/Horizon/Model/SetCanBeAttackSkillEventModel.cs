/*
 * Skill event data carrying one flag: whether the entity can be attacked.
 */
namespace Horizon.Model
{
    [System.Serializable]
    public class SetCanBeAttackSkillEventModel : BaseSkillEventModel
    {
        public bool canbeAttack;
    }
}
