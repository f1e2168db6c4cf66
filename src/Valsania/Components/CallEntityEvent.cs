/*
 * Summons a helper or an enemy at a point taken from the event model, after an optional alert
 * effect. OnEventStart resolves the point from positionType and starts AlertCor on the Main
 * instance. AlertCor shows the alert area and waits alertDuration. It then either spawns a
 * CallEntity registered on the owner under indexInOwner, or spawns an enemy of enemyType at the
 * owner. A spawned enemy joins the owner's call list and the enemy team, and MoveToSocket carries
 * it to the point. A positionType with no matching branch leaves the point at the origin.
 */
using Horizon.Model;
using System.Collections;
using UnityEngine;
using Valsania.Entity;
using System.Collections.Generic;

namespace Valsania.Components
{
    public class CallEntityEvent : BaseSAEvent
    {
        public CallEntityEvent()
        {
            skillEventType = SkillEventType.CallEntity;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            CallEntitySkillEventModel cmodel = model as CallEntitySkillEventModel;
            Vector3 position = Vector3.zero;

            if (cmodel.positionType == PositionType.socket)
            {
                // xDistance is mirrored by facing: for enemies an unflipped sprite offsets toward
                // -X, and for non-enemies a flipped one does. For example, an unflipped non-enemy
                // with xDistance 2 and yDistance 1 spawns at socket + (2,1,0).
                if (_entity.isEnemy)
                {
                    if (_entity.spriteRenderer.flipX == false)
                    {
                        position = _entity.socketList[cmodel.socketId].transform.position + new Vector3(-1 * cmodel.xDistance, cmodel.yDistance, 0);
                    }
                    else
                    {
                        position = _entity.socketList[cmodel.socketId].transform.position + new Vector3(cmodel.xDistance, cmodel.yDistance, 0);
                    }
                }
                else
                {
                    if (_entity.spriteRenderer.flipX == true)
                    {
                        position = _entity.socketList[cmodel.socketId].transform.position + new Vector3(-1 * cmodel.xDistance, cmodel.yDistance, 0);
                    }
                    else
                    {
                        position = _entity.socketList[cmodel.socketId].transform.position + new Vector3(cmodel.xDistance, cmodel.yDistance, 0);
                    }
                }
            }
            else if (cmodel.positionType == PositionType.target)
            {
                if (!_entity.isEnemy)
                {
                    // Player-side owners use the target nearest shuijingEntity within range 100,
                    // placing the summon half a unit on its -X side. With no such target, the
                    // summon goes one unit to the +X side of the owner.
                    var list = Main.GetEntityManager().GetNearestTargets(Main.GetSelfTeamManager().shuijingEntity, 100, 1, false);
                    if (list != null && list.Count > 0)
                    {
                        position = list[0].GetPosition() + new Vector3(-0.5f, 0, 0);
                    }
                    else
                    {
                        position = _entity.GetPosition() + new Vector3(1, 0, 0);
                    }
                }
                else
                {
                    // Enemy owners use playerEntity's position directly.
                    position = Main.GetEntityManager().playerEntity.GetPosition();
                }
            }
            else if (cmodel.positionType == PositionType.staticPosition)
            {
                // staticPosition treats xDistance and yDistance as absolute world coordinates.
                position = new Vector3(cmodel.xDistance, cmodel.yDistance, 0);
            }
            Main.GetInstance().StartCoroutine(AlertCor(cmodel, position));
        }

        IEnumerator AlertCor(CallEntitySkillEventModel callEntityModel, Vector3 pos)
        {

            if (!string.IsNullOrEmpty(callEntityModel.alertArea))
            {
                EffectModel effectModel = EffectModelPool.GetInstance().Pop();
                effectModel.path = callEntityModel.alertArea;
                effectModel.play = true;
                effectModel.push = true;
                effectModel.isOnSocket = false;
                effectModel.duration = callEntityModel.alertDuration;
                effectModel.id = Main.GetEntityManager().CreateID();
                EffectEntity effectEntity = Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
                effectEntity.transform.position = pos;
            }
            // The wait runs even when no alert effect was shown, so alertDuration delays the
            // summon either way.
            yield return new WaitForSeconds(callEntityModel.alertDuration);

            // This branches on the summon model's isEnemy flag, not on whether the owner is an
            // enemy.
            if (!callEntityModel.isEnemy)
            {
                CallEntityModel entityModel = new CallEntityModel();
                entityModel.id = Main.GetEntityManager().CreateID();
                entityModel.path = callEntityModel.path;
                entityModel.buffList = callEntityModel.buffList;
                entityModel.position = pos;
                entityModel.owner = _entity;
                entityModel.skillModel = callEntityModel;
                CallEntity callEntity = Main.GetEntityManager().OnSpawn<CallEntity>(entityModel);
                callEntity.owner = _entity;
                callEntity.isEnemy = callEntityModel.isEnemy;
                callEntity.characterInfo.canBeAttack = callEntityModel.canBeAttack;
                callEntity.duration = callEntityModel.duration;
                callEntity.dead_audio = callEntityModel.dead_audio;
                _entity.AddCallEntity(callEntityModel.indexInOwner, callEntity);
            }
            else
            {
                EntityModel model = new EntityModel();
                model.id = Main.GetEntityManager().CreateID();
                Vector3 position = pos;
                // The enemy spawns at the owner and is moved to pos later by MoveToSocket.
                model.position = _entity.GetPosition();
                EnemyLevelPropertyConfig enemyConfig = EnemyLevelPropertyConfig.GetConfig(callEntityModel.enemyType);
                model.path = enemyConfig.path;
                model.delayTime = 0.5f;
                EnemyEntity entity = Main.GetEntityManager().OnSpawn<EnemyEntity>(model);
                entity.jingshi = callEntityModel.jingshi;
                entity.type = callEntityModel.enemyType;
                entity.isCall = true;
                entity.duration = callEntityModel.duration;
                // The owner must be an EnemyEntity whenever the summon is marked isEnemy, or this
                // cast fails.
                entity.round = ((EnemyEntity)_entity).round;
                // The call list is keyed by the spawned model's id cast to int.
                _entity.callEntityList.Add((int)model.id, entity);
                entity.owner = _entity;
                Main.GetEnemyTeamManager().AddEnemy(entity);
                Main.GetInstance().StartCoroutine(MoveToSocket(entity, position, callEntityModel.isMove));
            }
        }

        /// <summary>
        /// Carries a summoned enemy to targetPos over about one second of unstopped frames, or
        /// teleports it after 0.6 seconds when isMove is false.
        /// </summary>
        IEnumerator MoveToSocket(CharacterEntity entity, Vector3 targetPos, bool isMove)
        {
            float tick = 0;
            float yDelta = 0;
            while (tick < 1)
            {
                // While the entity is stopped or its object is missing, frames pass without
                // advancing tick.
                if (entity.isStop || entity.go == null)
                {
                    yield return 0;
                }
                else
                {
                    if (!isMove)
                    {
                        yield return new WaitForSeconds(0.6f);
                        if (entity == null || entity.go == null)
                        {
                            yield break;
                        }
                        entity.go.transform.position = targetPos;
                        yield break;
                    }
                    float deltaTime = UnityEngine.Time.deltaTime;
                    // For the first half second y gets an extra lift of deltaTime each frame, then
                    // an equal drop, which adds a small arc to the path.
                    if (tick < 0.5f)
                    {
                        yDelta = UnityEngine.Time.deltaTime;
                    }
                    else
                    {
                        yDelta = -UnityEngine.Time.deltaTime;
                    }

                    // The lerp runs from the current position with tick as the fraction, so each
                    // frame closes a growing share of the remaining gap; for example, at tick 0.5
                    // it closes half.
                    Vector3 pos = Vector3.Lerp(entity.go.transform.position, targetPos, tick);
                    pos.y += yDelta;
                    // This clamps the path to x within [-8,8] and y within [-4,4].
                    if (pos.y > 4f)
                    {
                        pos.y = 4f;
                    }
                    else if (pos.y < -4f)
                    {
                        pos.y = -4f;
                    }
                    if (pos.x > 8f)
                    {
                        pos.x = 8f;
                    }
                    else if (pos.x < -8f)
                    {
                        pos.x = -8f;
                    }
                    entity.go.transform.position = pos;
                    tick += deltaTime;
                    yield return 0;
                }
            }
        }
    }
}
