/*
 * Marker skill event with no fields. Its class alone identifies the event.
 */
namespace Horizon.Model
{
    public class EndMoveSkillEventModel : BaseSkillEventModel {
    }
}
