/*
 * Skill event data naming a body prefab path and an isPodun flag.
 */
namespace Horizon.Model
{
    public class ChangeBodySkillEventModel : BaseSkillEventModel {
        public string path;
        public bool isPodun;
    }
}
