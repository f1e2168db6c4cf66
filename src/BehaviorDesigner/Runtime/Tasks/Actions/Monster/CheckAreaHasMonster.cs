/*
 * Condition-style action that succeeds when at least one entity from the entity manager's
 * GetTargets(true) lies strictly inside the rectangle set by the four shared bounds. It fails
 * otherwise, including when the list is null. An entity lying exactly on an edge is not counted.
 */
using UnityEngine;
using Valsania.Entity;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class CheckAreaHasMonster : Action {
        public SharedFloat xMin;
        public SharedFloat xMax;
        public SharedFloat yMin;
        public SharedFloat yMax;
        private CharacterEntity _fighatbleEntity;

        public CheckAreaHasMonster()
        {
            
        }

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!=null) {
                _fighatbleEntity=(CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override TaskStatus OnUpdate() {
            List<CharacterEntity> monsterList = Main.GetEntityManager().GetTargets(true);
            if (monsterList!=null) {
                int monsterCount = 0;
                for (int i = 0; i < monsterList.Count; i++) {
                    // All four comparisons are strict. With xMin 0 and xMax 10, an entity at x 0
                    // or x 10 is outside and one at x 5 is inside, if its y also falls between
                    // yMin and yMax.
                    if (monsterList[i].GetPosition().x<xMax.Value) {
                        if (monsterList[i].GetPosition().x>xMin.Value) {
                            if(monsterList[i].GetPosition().y < yMax.Value){
                                if (monsterList[i].GetPosition().y > yMin.Value)
                                {
                                    monsterCount++;
                                }
                            }
                        }
                    }
                }

                // The loop counts every match, but only whether the count is above zero decides
                // the result.
                if (monsterCount>0) {
                    return TaskStatus.Success;
                }
            }
            
            return TaskStatus.Failure;
        }
    }
}
