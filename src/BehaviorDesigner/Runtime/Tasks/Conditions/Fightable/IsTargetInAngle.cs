/*
 * Condition that measures the direction from owner to target as a signed angle from the +x axis.
 * It succeeds when that angle lies strictly between angleMin and angleMax. OnAwake caches the
 * owner as a CharacterEntity, and OnUpdate fails without it or without a target.
 */
namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    using BehaviorDesigner.Runtime.Tasks;
    using Valsania.Entity;
    using UnityEngine;

    [TaskCategory("Monster")]
    public class IsTargetInAngle : Conditional
    {
        public SharedFloat angleMin;
        public SharedFloat angleMax;

        private CharacterEntity _fighatbleEntity;

        public override void OnAwake()
        {
            base.OnAwake();
            var entity = Owner.mBaseEntity;
            if (entity != null)
            {
                _fighatbleEntity = (CharacterEntity)entity;
            }
        }
        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity == null)
            {
                return TaskStatus.Failure;
            }
            if (_fighatbleEntity.target == null)
            {
                return TaskStatus.Failure;
            }
            var dir = _fighatbleEntity.target.GetPosition() - _fighatbleEntity.GetPosition();
            // Vector3.Angle is unsigned, from 0 to 180. The y test below gives it a sign: positive
            // when the target is above the owner and negative when it is below.
            var angle = Vector3.Angle(new Vector3(1, 0, 0), dir);
            if(dir.y >= 0)
            {
                if(angle > angleMin.Value && angle < angleMax.Value)
                {
                    return TaskStatus.Success;
                }
            }
            else if (dir.y < 0)
            {
                // For a target straight below, dir is (0,-1) and the angle of 90 becomes -90,
                // which passes with angleMin -120 and angleMax -60.
                if(-angle > angleMin.Value && -angle < angleMax.Value)
                {
                    return TaskStatus.Success;
                }
            }
            return TaskStatus.Failure;
        }
    }
}
