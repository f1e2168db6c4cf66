/*
 * Skill event that throws an effect from a caster socket to a chosen point along curves taken from
 * the model. On landing it removes the effect, may spawn an enemy there, and may damage the
 * target. The coroutine picks the end point by targetType, flies the effect frame by frame, then
 * runs the landing steps.
 */
using Valsania.Entity;
using Valsania.Manager;
using Horizon.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valsania.Components
{
    public class ThrowEvent : BaseSAEvent
    {
        public ThrowEvent()
        {
            skillEventType = SkillEventType.Throw;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            ThrowSkillEventModel throwModel = model as ThrowSkillEventModel;
            // The flight runs as a coroutine on the Main instance, so it does not depend on the
            // caster's own coroutines.
            Main.GetInstance().StartCoroutine(Throw(throwModel));
        }

        private IEnumerator Throw(ThrowSkillEventModel throwModel)
        {
            Vector3 endPosition = Vector3.zero;
            CharacterEntity target = null;
            // Type 0 picks a random absolute x and y inside the model's ranges, at the caster's z.
            if (throwModel.targetType == 0)
            {
                float targetX = Random.Range(throwModel.xmin, throwModel.xmax);
                float targetY = Random.Range(throwModel.ymin, throwModel.ymax);
                endPosition = new Vector3(targetX, targetY, _entity.GetPosition().z);
            }
            else if (throwModel.targetType == 1)
            {
                // Type 1 picks a random entity from the own team's back list, and aborts when that
                // list is empty.
                int num = Main.GetSelfTeamManager().backList.Count;
                if (num > 0)
                {
                    int index = Random.Range(0, num);
                    target = Main.GetSelfTeamManager().backList[index];
                    endPosition = target.GetPosition();
                }
                else
                {
                    yield break;
                }
            }
            else if(throwModel.targetType == 2)
            {
                // Type 2 aims at the caster's current target. Without one, endPosition stays
                // Vector3.zero and target stays null, as it does for any unlisted type.
                if(_entity.target != null)
                {
                    target = _entity.target;
                    endPosition = target.GetPosition();
                }
            }
            else if(throwModel.targetType == 3)
            {
                // Type 3 offsets randomly from the caster's own position.
                float targetX = _entity.GetPosition().x + Random.Range(throwModel.xmin, throwModel.xmax);
                float targetY = _entity.GetPosition().y + Random.Range(throwModel.ymin, throwModel.ymax);
                endPosition = new Vector3(targetX, targetY, _entity.GetPosition().z);
            }
            else if(throwModel.targetType == 4)
            {
                List<CharacterEntity> list = new List<CharacterEntity>();
                list.AddRange(Main.GetSelfTeamManager().backList);
                list.AddRange(Main.GetSelfTeamManager().frontList);
                // Type 4 uses xmin as an index into the back list followed by the front list. For
                // example, with 2 back and 3 front entities, xmin 3 picks the second front entity.
                if(list.Count > throwModel.xmin)
                {
                    target = list[(int)throwModel.xmin];
                    endPosition = target.GetPosition();
                }
                else
                {
                    yield break;
                }
            }

            EffectEntity effectEntity = PlayEffect(throwModel.effect, throwModel.socket);
            if(effectEntity == null)
            {
                yield break;
            }

            float tick = 0;
            Vector3 startPosition = effectEntity.GetPosition();
            float distance = Vector3.Distance(startPosition, endPosition);
            // Flight time is distance over speed. For example, 10 units at speed 5 takes 2 s.
            float duration = distance / throwModel.speed;
            Vector3 forward = (endPosition - startPosition) / distance;
            Vector3 left = new Vector3(0, 0, 1);
            Vector3 up = Vector3.Cross(left, forward);
            // The spawned effect's GameObject may not exist yet, so the coroutine waits before
            // moving it.
            while(effectEntity.go == null)
            {
                yield return null;
            }
            while (tick < duration)
            {
                // Tick grows even on frames where the caster is stopped, so stopped frames still
                // use up flight time.
                tick += Time.deltaTime;
                if (_entity.isStop)
                {
                    yield return null;
                }
                else
                {
                    forward = (endPosition - startPosition) / distance;
                    left = new Vector3(0, 0, 1);
                    up = Vector3.Cross(forward, left);

                    float t = tick / duration;
                    float tx = throwModel.curveX.Evaluate(t);
                    float ty = throwModel.curve.Evaluate(t);
                    float tz = throwModel.curveZ.Evaluate(t);
                    Vector3 lastPosition = effectEntity.GetPosition();
                    Vector3 newPosition = Vector3.Lerp(startPosition, endPosition, t);
                    // Each curve gives an offset along forward, up and the fixed z axis, scaled by
                    // the throw distance. curveX 1 with the others at 0 lands exactly on
                    // endPosition.
                    newPosition = startPosition + left * tz * distance + up * ty * distance + forward * tx * distance;
                    effectEntity.go.transform.position = newPosition;
                    Vector3 direction = newPosition - lastPosition;
                    // The effect faces along its frame-to-frame motion.
                    effectEntity.go.transform.LookAt(newPosition + direction.normalized);
                    yield return null;
                }
            }
            effectEntity.Clear();
            BirthEnemy(endPosition, throwModel);
            // Damage needs both a positive amount and an entity target; point-only throws deal
            // none.
            if (throwModel.damage > 0 && target != null)
            {
                target.BeatenBackClient(_entity.fightData, _entity, null, null, throwModel.damage);
            }
        }

        private EffectEntity PlayEffect(string effect, int socket)
        {
            // An empty effect path logs the skill id and returns null, which ends the throw before
            // anything moves.
            if (string.IsNullOrEmpty(effect))
            {
                Debug.LogError("throw effect is null skill id : " + container.skillObject.GetModel().skillID);
                return null;
            }
            // A pooled model is used. The effect is attached to the chosen caster socket with a 10
            // s duration, and it is placed at that socket at once.
            EffectModel model = EffectModelPool.GetInstance().Pop();
            model.path = effect;
            model.play = true;
            model.push = true;
            model.isOnSocket = true;
            model.target = _entity.socketList[socket].transform;
            model.duration = 10;
            model.id = Main.GetEntityManager().CreateID();
            EffectEntity entity = Main.GetEntityManager().OnSpawn<EffectEntity>(model);
            entity.transform.position = _entity.socketList[socket].transform.position;
            return entity;
        }

        private void BirthEnemy(Vector3 targetPos, ThrowSkillEventModel throwModel)
        {
            // A birthType of -1 means nothing is spawned.
            if (throwModel.birthType == -1)
            {
                return;
            }
            EntityModel model = new EntityModel();
            model.id = Main.GetEntityManager().CreateID();
            model.position = targetPos;
            EnemyLevelPropertyConfig config = EnemyLevelPropertyConfig.GetConfig(throwModel.birthType);
            model.path = config.path;
            EnemyEntity entity = Main.GetEntityManager().OnSpawn<EnemyEntity>(model);
            entity.jingshi = config.cost;
            entity.type = throwModel.birthType;
            entity.isCall = true;
            entity.duration = throwModel.enemy_duration;
            // Copying round through a cast requires the caster to be an EnemyEntity. The new enemy
            // is registered with the caster under its id and with the enemy team.
            entity.round = ((EnemyEntity)_entity).round;
            _entity.callEntityList.Add(((int)model.id), entity);
            entity.owner = _entity;
            Main.GetEnemyTeamManager().AddEnemy(entity);
        }
    }
}
