/*
 * Field-less skill event. Its class identifies the event on its own.
 */
namespace Horizon.Model
{
    public class KillShuijingSkillEventModel : BaseSkillEventModel
    {
    }
}
