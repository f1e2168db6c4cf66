/*
 * Field-less, serializable skill event identified only by its class.
 */
namespace Horizon.Model
{
    [System.Serializable]
    public class SetDarkSkillEventModel : BaseSkillEventModel
    {
    }
}
