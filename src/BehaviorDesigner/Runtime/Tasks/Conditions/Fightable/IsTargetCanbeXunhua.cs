/*
 * Condition that succeeds when the owner's current target has characterResource.enemyCanBeiXunhua
 * set. OnAwake caches the owner as a CharacterEntity. OnUpdate fails when that cache is null or
 * the owner has no target, and otherwise turns the flag into Success or Failure on each tick.
 */
namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    using BehaviorDesigner.Runtime.Tasks;
    using Valsania.Entity;

    [TaskCategory("Summon")]
    public class IsTargetCanbeXunhua : Conditional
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
            if (_entity.target.characterResource.enemyCanBeiXunhua)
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
