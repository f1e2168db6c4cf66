/*
 * Condition that walks the entity manager's candidate list and picks the first entity within range
 * that it has not picked before. It makes that entity the owner's target and succeeds, and it
 * fails when no unpicked entity is near. Picked entities accumulate in _attackList, which is
 * cleared in OnAwake, so each entity is chosen at most once per awake.
 */
namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    using BehaviorDesigner.Runtime.Tasks;
    using Valsania.Entity;
    using System.Collections.Generic;

    [TaskCategory("Summon")]
    public class IsTargetInRangeOnce : Conditional
    {
        public SharedFloat range;
        private CharacterEntity _entity;
        private System.Collections.Generic.List<CharacterEntity> _attackList = new List<CharacterEntity>();

        public override void OnAwake()
        {
            base.OnAwake();
            _attackList.Clear();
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
            // Candidates are requested with the inverse of the owner's isEnemy flag.
            var list = Main.GetEntityManager().GetTargets(!_entity.isEnemy);
            for (int i = 0; i < list.Count; i++)
            {
                var entity = list[i];
                if (_attackList.Contains(entity))
                {
                    continue;
                }
                float distance = (entity.GetPosition() - _entity.GetPosition()).sqrMagnitude;
                // Both sides are squared, so a range of 4 admits squared distances below 16.
                if (distance < range.Value * range.Value)
                {
                    _entity.target = entity;
                    _attackList.Add(entity);
                    return TaskStatus.Success;
                }
            }
            return TaskStatus.Failure;
        }
    }
}
