/*
 * Top-level skill definition and its parts. SkillResourceModel ties a skill ID to an animation
 * list, an event timeline and a property set, each created with it. The timeline is a list of
 * SkillEventContainerModel, and each entry groups the events meant to fire at one time.
 * HitEventsObject takes such a list and starts each container once its accumulated time passes
 * that container's time. GrowModel holds level-banded growth entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Horizon.Model
{
    [System.Serializable]
    public class GrowModel
    {
        public List<BaseGrowModel> growModelList = new List<BaseGrowModel>();
    }

    [System.Serializable]
    public class SkillResourceModel
    {
        public int skillID;
        public SkillAnimationListModel animationListModel = new SkillAnimationListModel();
        public SkillEventModel eventListModel = new SkillEventModel();
        public SkillPropertyModel propertyModel = new SkillPropertyModel();
    }
    [System.Serializable]
    public class SkillAnimationListModel
    {
        public List<SkillAnimationResourceModel> skillAnimationModelList = new List<SkillAnimationResourceModel>();
    }
    [System.Serializable]
    public class SkillEventModel
    {
        public List<SkillEventContainerModel> skillEventContainerListModel = new List<SkillEventContainerModel>();
    }
    [System.Serializable]
    public class SkillEventContainerModel
    {
        /// <summary>
        /// Compared with strict less-than against accumulated time. An event at 0 therefore starts
        /// on the first update with a positive delta.
        /// </summary>
        public float time;
        public List<BaseSkillEventModel> skillEventList = new List<BaseSkillEventModel>();
    }
    [System.Serializable]
    public class SkillAnimationResourceModel
    {
        public string skillAnimationName;
        public List<string> effectList = new List<string>();
        /// <summary>
        /// When 0, SkillAnimation moves nothing.
        /// </summary>
        public float distance = 0;
        /// <summary>
        /// SkillAnimation divides elapsed time by this, so it must be nonzero for the progress
        /// value to be finite.
        /// </summary>
        public float length = 1;
        /// <summary>
        /// Maps progress t to t. For example, with length 1 and distance 3, at 0.5 seconds
        /// SkillAnimation offsets the entity by 1.5 units.
        /// </summary>
        public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    }
    [System.Serializable]
    public class BaseGrowModel
    {
        /// <summary>
        /// One growth band covering level_min..level_max, with a base value and a growth value.
        /// </summary>
        public int level_min;
        public int level_max;
        public float growth_value;
        public float base_value;
    }
}
