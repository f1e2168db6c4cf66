/*
 * Spawns an area-of-effect entity when a skill event starts, and picks where to place it from the
 * event model's position type. OnEventStart casts the model to AOESkillEventModel and passes it,
 * with the owner's current target, to CreateAOEGameObject. CreateAOEGameObject works out a
 * position and hands it to CreateAOEEntity. CreateAOEEntity fills an AOEEntityModel and spawns it
 * through the entity manager, then places and orients the result. Nothing spawns when areaName is
 * empty or a socket or target lookup comes up short.
 */
using Horizon.Model;
using UnityEngine;
using Valsania.Entity;
using System.Collections.Generic;

namespace Valsania.Components
{
    public class AOEEvent : BaseSAEvent
    {
        public AOEEvent()
        {
            skillEventType = SkillEventType.AOE;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            // OnInit must have been given an AOESkillEventModel; any other model type casts to
            // null here.
            AOESkillEventModel model = this.model as AOESkillEventModel;

            CreateAOEGameObject(model, _entity.target);
        }

        void CreateAOEGameObject(AOESkillEventModel aoeModel,CharacterEntity target)
        {
            // 绝对位置
            if (aoeModel.areaPositionInfo.positionType == PositionType.position)
            {
                // The base facing is ±X from flipX, with the mapping reversed for enemies: an
                // unflipped enemy faces +X, and an unflipped non-enemy faces -X.
                Vector3 direction = _entity.isEnemy ? (_entity.spriteRenderer.flipX ? new Vector3(-1, 0, 0) : new Vector3(1, 0, 0)) : (_entity.spriteRenderer.flipX ? new Vector3(1, 0, 0) : new Vector3(-1, 0, 0));
                // This rotates around the Y axis by originalAngle degrees; for example, +X at 90
                // degrees becomes (0,0,-1).
                direction = Quaternion.Euler(new Vector3(0, aoeModel.areaPositionInfo.originalAngle, 0)) * direction;
                // For example, an owner at (2,0,0) facing +X, with angle 0 and distance 3, gives
                // (5,0,0).
                Vector3 position = _entity.GetPosition() + direction * aoeModel.areaPositionInfo.originalDistance;
                CreateAOEEntity(position, direction, aoeModel, target);
            }
            // socketposition
            else if (aoeModel.areaPositionInfo.positionType == PositionType.socket)
            {
                // With 3 sockets, IDs 0 to 2 spawn, while ID 3 or -1 returns without spawning.
                if (_entity.socketList.Count <= aoeModel.areaPositionInfo.socketID || aoeModel.areaPositionInfo.socketID == -1)
                {
                    return;
                }
                Transform socket = _entity.socketList[aoeModel.areaPositionInfo.socketID].transform;
                CreateAOEEntity(socket.position, Vector3.zero, aoeModel, target);
            }
            // 点击位置
            else if (aoeModel.areaPositionInfo.positionType == PositionType.tapPosition)
            {
                CreateAOEEntity(SkillController.waitSkillTapPosition, Vector3.zero, aoeModel, target);
            }
            // 目标
            else if (aoeModel.areaPositionInfo.positionType == PositionType.target)
            {
                // Only non-enemy owners with useSelected try the team's selected target first; if
                // it is missing or dead, placement falls through to the search below.
                if (!_entity.isEnemy && aoeModel.areaPositionInfo.useSelected )
                {
                    // 使用玩家选择的敌方目标
                    var enemyTarget = Main.GetSelfTeamManager().target;
                    if (enemyTarget != null && enemyTarget.fightData.hp > 0)
                    {
                        // 以敌方目标为基准生成AOE
                        Vector3 enemyDirection = enemyTarget.go.transform.localScale.x > 0 ? 
                            new Vector3(1, 0, 0) : new Vector3(-1, 0, 0);
                        // Here the rotation is around the Z axis, so the offset tilts within the
                        // X-Y plane; for example, +X at 90 degrees becomes (0,1,0).
                        enemyDirection = Quaternion.Euler(new Vector3(0, 0, aoeModel.areaPositionInfo.originalAngle)) * enemyDirection;
                        Vector3 enemyPosition = enemyTarget.GetPosition() + enemyDirection * aoeModel.areaPositionInfo.originalDistance;
                        CreateAOEEntity(enemyPosition, Vector3.zero, aoeModel, target);
                        // Returning keeps the search below from spawning a second AOE.
                        return;
                    }
                }
                //查找指定数量目标
                List<CharacterEntity> targetList = new List<CharacterEntity>();
                
                // 必须先计算 targetList
                if (aoeModel.areaPositionInfo.findTargetType == AttackAmountsType.nearest)
                {
                    // It requests index + 1 targets so the one at position index can be taken; for
                    // example, index 2 asks for the three nearest within fieldOfView and uses the
                    // third.
                    List<CharacterEntity> nearestTargets = Main.GetEntityManager().GetNearestTargets(_entity, _entity.fieldOfView, aoeModel.areaPositionInfo.index + 1, false);
                    if (nearestTargets == null)
                    {
                        return;
                    }
                    targetList.AddRange(nearestTargets);
                }
                else if (aoeModel.areaPositionInfo.findTargetType == AttackAmountsType.farest)
                {
                    List<CharacterEntity> farestTargets = Main.GetEntityManager().GetFarestTargets(_entity, _entity.fieldOfView, aoeModel.areaPositionInfo.index + 1);
                    if (farestTargets == null)
                    {
                        return;
                    }
                    targetList.AddRange(farestTargets);
                }
                else if (aoeModel.areaPositionInfo.findTargetType == AttackAmountsType.random)
                {
                    List<CharacterEntity> randomTargets = Main.GetEntityManager().GetRandomTargets(_entity, _entity.fieldOfView, aoeModel.areaPositionInfo.index + 1);
                    if (randomTargets == null)
                    {
                        return;
                    }
                    targetList.AddRange(randomTargets);
                }
                
                CharacterEntity ctarget = null;
                // A list shorter than index + 1 spawns nothing. So does a findTargetType that
                // matches none of the three branches, because it leaves the list empty.
                if (targetList.Count > aoeModel.areaPositionInfo.index)
                {
                    ctarget = targetList[aoeModel.areaPositionInfo.index];

                    // 在目标的位置播放技能角度的AOE
                    Vector3 direction = ctarget.go.transform.localScale.x > 0 ? 
                        new Vector3(1, 0, 0) : new Vector3(-1, 0, 0);
                    direction = Quaternion.Euler(new Vector3(0, 0, aoeModel.areaPositionInfo.originalAngle)) * direction;
                    Vector3 position = ctarget.GetPosition() + direction * aoeModel.areaPositionInfo.originalDistance;
                    CreateAOEEntity(position, Vector3.zero, aoeModel, target);
                }

            }
            else if (aoeModel.areaPositionInfo.positionType == PositionType.staticPosition)
            {
                // originalDistance and originalAngle serve here as absolute X and Y world
                // coordinates.
                Vector3 position = new Vector3(aoeModel.areaPositionInfo.originalDistance, aoeModel.areaPositionInfo.originalAngle);
                CreateAOEEntity(position, Vector3.zero, aoeModel, target);
            }

        }
        
        private void CreateAOEEntity(Vector3 position, Vector3 direction,AOESkillEventModel aoeModel ,CharacterEntity target)
        {
            AOEEntityModel eModel = new AOEEntityModel();
            
            // This check comes before any ID is drawn or entity spawned.
            if(aoeModel.areaName == string.Empty)
            {
                return;
            }
            
            eModel.path = aoeModel.areaName;
            eModel.id = Main.GetEntityManager().CreateID();
            eModel.aoeSkillEventModel = aoeModel;
            eModel.attachingObject = _entity.go.transform;
            eModel.owner = _entity;
            eModel.target = target;
            // container must be assigned before the event starts, since its skillObject is read
            // here.
            eModel.skillObject = container.skillObject;
            AOEEntity effectEntity = Main.GetEntityManager().OnSpawn<AOEEntity>(eModel);
            // Position and forward are applied after OnSpawn returns. Every branch except the
            // fixed-offset one passes a zero direction.
            effectEntity.transform.position = position;
            effectEntity.transform.forward = direction;
        }
    }
}
