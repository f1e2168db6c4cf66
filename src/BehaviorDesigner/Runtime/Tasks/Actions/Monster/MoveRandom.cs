/*
 * Sends the owner toward a random point inside the rectangle set by the shared bounds, at most
 * once for every two seconds of ticks. OnUpdate only adds up frame time and succeeds. OnStart
 * picks a point and moves there once more than 2 seconds have built up, then resets the counter.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class MoveRandom : Action {
        public SharedFloat xMin;
        public SharedFloat xMax;
        public SharedFloat yMin;
        public SharedFloat yMax;

        private CharacterEntity _fighatbleEntity;
        private Vector3 _randomPos;

        private float _tick;

        public MoveRandom()
        {
            
        }

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!=null) {
                _fighatbleEntity=(CharacterEntity)Owner.mBaseEntity;
            }
            // This first point is only stored; no move happens until OnStart finds _tick above 2.
            _randomPos = new Vector3(Random.Range(xMin.Value, xMax.Value), Random.Range(yMin.Value, yMax.Value), 0);
        }

        public override void OnStart()
        {
            if (_fighatbleEntity.state==StateType.SkillState) {//技能状态时不移动
                return;
            }
            // _tick starts at 0 and grows only in OnUpdate, so the first move comes on a start
            // after more than two seconds of updates. Skill state returns before this check and
            // does not reset the counter.
            if (_tick > 2)
            {
                _randomPos = new Vector3(Random.Range(xMin.Value, xMax.Value), Random.Range(yMin.Value, yMax.Value), 0);
                _tick = 0;
                _fighatbleEntity.MoveTo(_randomPos);
            }
        }

        public override TaskStatus OnUpdate() {
            _tick += Time.deltaTime;
            return TaskStatus.Success;
        }
    }
}
