/*
 * Skill event data for moving to a target or, when isMoveToPosition is set, to position.
 */
using UnityEngine;

namespace Horizon.Model
{
    public class BingBossMoveToTargetModel : BaseSkillEventModel {
        public bool isMoveToPosition;
        public Vector3 position;
        public string yujingPerfab;
        public float yujingDuration;
        public float moveSpeed;
    }
}
