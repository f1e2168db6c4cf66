/*
 * Maps angle ranges to animation names. Each item pairs angleMin..angleMax with an animation, and
 * the event holds those items plus an index.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    public class PlayAnimationByTargetPositionItem
    {
        public float angleMin;
        public float angleMax;
        public string animation;
    }
    public class PlayAnimationByTargetPositionEventModel: BaseSkillEventModel {
        public int index;
        public List<PlayAnimationByTargetPositionItem> itemList = new List<PlayAnimationByTargetPositionItem>();
    }
}
