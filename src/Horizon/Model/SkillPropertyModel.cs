/*
 * Per-skill behaviour and display settings. These include the use conditions, turning and tap
 * options, break and cancel flags, duration and cooldown, an unlock level, the target search
 * method, and name, description and image data with translation IDs.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    [System.Serializable]
    public class SkillPropertyModel
    {
        /// <summary>
        /// Holds SkillBaseConditionModel subclasses. Their conditionType fields tell them apart.
        /// </summary>
        public List<SkillBaseConditionModel> conditionList = new List<SkillBaseConditionModel>();
        public bool needToTurnZ;
        public bool turnToRight;
        public bool needToTurnToTarget;
        public bool needToTap;
        public string tapObject;
        public bool canBreak;
        public bool canCancel;
        public float duration;
        /// <summary>
        /// Defaults to true, unlike the other flags here.
        /// </summary>
        public bool backToIdle = true;
        public float cd;
        public int levelUnlock;
        public FindTargetWay findTargetWay;
        public string name;
        public string discription;
        public int discripTranslateID;
        public int nameTranslateID;
        public int cdTranslateID;
        public string image;
    }
}
