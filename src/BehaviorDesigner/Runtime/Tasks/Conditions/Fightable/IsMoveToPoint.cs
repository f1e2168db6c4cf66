/*
 * Condition that mirrors the owner's characterInfo.isMoveToPoint flag, succeeding when it is true
 * and failing otherwise. OnAwake caches the owner cast to CharacterEntity, and OnUpdate fails if
 * that cache is null. The target is not consulted.
 */
namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    using BehaviorDesigner.Runtime.Tasks;
    using Valsania.Entity;

    [TaskCategory("Monster")]
    public class IsMoveToPoint : Conditional
    {
        public SharedFloat attackRange;

        private CharacterEntity _playerEntity;

        public override void OnAwake()
        {
            base.OnAwake();
            var entity = Owner.mBaseEntity;
            if (entity != null)
            {
                // Throws InvalidCastException when the owner's entity is not a CharacterEntity.
                _playerEntity = (CharacterEntity)entity;
            }
        }
        public override TaskStatus OnUpdate()
        {
            if (_playerEntity == null)
            {
                return TaskStatus.Failure;
            }
            if (_playerEntity.characterInfo.isMoveToPoint)
            {
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }
    }
}
