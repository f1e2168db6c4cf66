/*
 * Condition that succeeds while the owner's target is strictly closer than attackRange. When the
 * owner is in MoveState or WaitState, it also flips the owner's sprite to face that target.
 * OnAwake caches the owner cast to CharacterEntity, and OnUpdate fails when that cache or the
 * target is null.
 */
namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    using BehaviorDesigner.Runtime.Tasks;
    using Valsania.Entity;

    [TaskCategory("Monster")]
    public class IsInAttackRange : Conditional
    {
        public SharedFloat attackRange;

        private CharacterEntity _fighatbleEntity;

        public override void OnAwake()
        {
            base.OnAwake();
            var entity = Owner.mBaseEntity;
            if (entity != null)
            {
                // The cast throws InvalidCastException if the owner's entity is not a
                // CharacterEntity.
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
            // Squared lengths avoid a square root. An attackRange of 3 gives a threshold of 9, so
            // an offset of (2,2), with squared length 8, succeeds.
            float distance = (_fighatbleEntity.target.GetPosition() - _fighatbleEntity.GetPosition()).sqrMagnitude;
            if (distance < attackRange.Value * attackRange.Value)
            {
                if(_fighatbleEntity.state == StateType.MoveState || _fighatbleEntity.state == StateType.WaitState)
                {
                    if(_fighatbleEntity.target.GetPosition().x < _fighatbleEntity.GetPosition().x)
                    {
                        _fighatbleEntity.spriteRenderer.flipX = true;
                    }
                    else
                    {
                        _fighatbleEntity.spriteRenderer.flipX = false;
                    }
                }
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }
    }
}
