/*
 * Field-less skill event identified only by its class.
 */
namespace Horizon.Model
{
    public class SpecialSkillFinishSkillEventModel : BaseSkillEventModel {
    }
}
