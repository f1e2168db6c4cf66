/*
 * Condition that succeeds when the owner's target has a strictly smaller x position than the
 * owner. An equal x, a missing target, or an owner not cached as a CharacterEntity in OnAwake all
 * give Failure.
 */
namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    using BehaviorDesigner.Runtime.Tasks;
    using Valsania.Entity;

    [TaskCategory("Summon")]
    public class IsTargetLeft : Conditional
    {
        private CharacterEntity _entity;

        public override void OnAwake()
        {
            base.OnAwake();
            var entity = Owner.mBaseEntity;
            if (entity != null)
            {
                _entity = (CharacterEntity)entity;
            }
        }
        public override TaskStatus OnUpdate()
        {
            if (_entity == null)
            {
                return TaskStatus.Failure;
            }
            if (_entity.target == null)
            {
                return TaskStatus.Failure;
            }
            if(_entity.target.GetPosition().x < _entity.GetPosition().x)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
