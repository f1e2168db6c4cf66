/*
 * Condition that picks a target within alertRange, branching on the owning character's isEnemy
 * flag. An enemy looks only at the self team manager's shuijingEntity and targets it when it lies
 * inside the range; otherwise the enemy's target is cleared and the task fails. A non-enemy keeps
 * an existing enemy target, or scans the entity manager's targets for the nearest one inside the
 * range and turns its sprite to face it.
 */
using UnityEngine;


namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    [TaskCategory("Monster")]
    public class IsShuijingInAlertRange : Conditional
    {
        public SharedFloat alertRange;
        Valsania.Entity.CharacterEntity _fighatbleEntity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (Valsania.Entity.CharacterEntity)Owner.mBaseEntity;
            }
        }
        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity == null)
            {
                return TaskStatus.Failure;
            }

            if (_fighatbleEntity.isEnemy)
            {
                if (EnemyFindShuijing() == TaskStatus.Success)
                {
                    return TaskStatus.Success;
                }
            }
            else
            {
                if (XunhuaFindTarget() == TaskStatus.Success)
                {
                    return TaskStatus.Success;
                }
                return TaskStatus.Failure;
            }
            _fighatbleEntity.target = null;
            return TaskStatus.Failure;
        }
        TaskStatus EnemyFindShuijing()
        {
            // Squared distances are compared: with alertRange 3, a shuijingEntity 2 away gives 4 <
            // 9 and is taken, while one exactly 3 away gives 9 and is not.
            if((Main.GetSelfTeamManager().shuijingEntity.GetPosition()- _fighatbleEntity.GetPosition()).sqrMagnitude< (alertRange.Value * alertRange.Value))
            {
                _fighatbleEntity.target = Main.GetSelfTeamManager().shuijingEntity;
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
        TaskStatus XunhuaFindTarget()
        {
            if(_fighatbleEntity.target != null && _fighatbleEntity.target.isEnemy)
            {
                return TaskStatus.Success;
            }
            var list = Main.GetEntityManager().GetTargets(true);
            // Start value for the nearest search; each element inside the range replaces the
            // target only when it is strictly closer than the best so far.
            float currentDis = 1000000f; 
            for(int i=0;i<list.Count;i++)
            {
                var element = list[i];
                var dis = (element.GetPosition() - _fighatbleEntity.GetPosition()).sqrMagnitude;
                if (dis<(alertRange.Value * alertRange.Value)&& dis < currentDis)
                {
                    currentDis = dis;
                    _fighatbleEntity.target = element;
                }
            }
            // A held target that is not an enemy survives a scan with no hits, so this fails only
            // when no target is held at all.
            if(_fighatbleEntity.target ==null)
            {
                return TaskStatus.Failure;
            }
            if(_fighatbleEntity.target.GetPosition().x < _fighatbleEntity.GetPosition().x)
            {
                _fighatbleEntity.spriteRenderer.flipX = true;
            }
            else
            {
                _fighatbleEntity.spriteRenderer.flipX = false;
            }
            return TaskStatus.Success;
        }
    }
}
