/*
 * Skill event data giving how many targets to find, and by which FindTargetWay.
 */
namespace Horizon.Model
{
    public class FindTargetsSkillEventModel : BaseSkillEventModel {
        public int number;
        public FindTargetWay findTargetWay;
    }
}
