/*
 * Condition that succeeds when the owner's target is within range. It fails when the owner was not
 * cached as a CharacterEntity or has no target.
 */
namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    using BehaviorDesigner.Runtime.Tasks;
    using Valsania.Entity;

    [TaskCategory("Summon")]
    public class IsTargetInRange : Conditional
    {
        public SharedFloat range;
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
            float distance = (_entity.target.GetPosition() - _entity.GetPosition()).sqrMagnitude;
            // The squared distance is compared with range.Value unsquared, so a range of 9 admits
            // targets nearer than 3 units.
            if (distance < range.Value)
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
