/*
 * Root of every skill event model. eventType tags which event kind a stored instance is.
 */
namespace Horizon.Model
{
    [System.Serializable]
    public class BaseSkillEventModel
    {
        public SkillEventType eventType;
    }
}
