/*
 * Condition that queries the entity manager for targets within range of the owning character and
 * claims one, pairing both ways: the character's target becomes the enemy and the enemy's attacker
 * becomes the character. Enemies held by another attacker are skipped, except the last one in the
 * list, which is taken anyway. A null result undoes any existing pairing and fails; any other
 * result succeeds.
 */
using UnityEngine;


namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    [TaskCategory("Monster")]
    public class HasMonsterInMoveToRange : Conditional
    {
        public SharedFloat range;
        #region 参数
        Valsania.Entity.CharacterEntity _fighatbleEntity;
        #endregion

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!= null)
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
            // Only a null result counts as nothing found; an empty list skips the loop and still
            // gives success.
            var fighatbles = Main.GetEntityManager().GetNearestTargets(_fighatbleEntity, range.Value, 2, true);
            if (fighatbles == null)
            {
                if (_fighatbleEntity.target != null)
                {
                    var enemy = (Valsania.Entity.EnemyEntity)_fighatbleEntity.target;
                    enemy.attacker = null;
                    _fighatbleEntity.target = null;
                }
                return TaskStatus.Failure;
            }
            for (int i = 0; i < fighatbles.Count; i++)
            {
                var enemy = (Valsania.Entity.EnemyEntity)fighatbles[i];
                if (enemy.attacker != null)
                {
                    if (enemy.attacker == _fighatbleEntity)
                    {
                        break;
                    }
                    // Example: with [A held by another, B free], A is skipped and B is claimed;
                    // with [A held by another] alone, A falls through, is claimed, and its
                    // attacker is overwritten.
                    if (i < fighatbles.Count - 1)
                    {
                        continue;
                    }
                }
                if (_fighatbleEntity.target != null && _fighatbleEntity.target != fighatbles[i])
                {
                    var oldEnemy = (Valsania.Entity.EnemyEntity)_fighatbleEntity.target;
                    // The old enemy's attacker is cleared only if it still points to this
                    // character, so another attacker's claim is not undone.
                    if (oldEnemy.attacker == _fighatbleEntity)
                    {
                        oldEnemy.attacker = null;
                    }
                }
                _fighatbleEntity.target = fighatbles[i];
                ((Valsania.Entity.EnemyEntity)fighatbles[i]).attacker = _fighatbleEntity;
                break;
            }
            return TaskStatus.Success;
        }
    }
}
