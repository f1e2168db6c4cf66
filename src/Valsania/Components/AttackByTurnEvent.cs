/*
 * Attacks the owner's stored targets one at a time in rotation, one target per event start.
 * OnEventStart drops dead or destroyed entries at findTargetIndex, picks the entry there, starts
 * AttackTargetCor on the owner and advances the index. The coroutine plays an effect on the target
 * and waits missileDelayTime. It then launches a missile timed to arrive after delayTime, waits
 * that long, and applies the hit and buff rolls.
 */
using Horizon.Model;
using System.Collections;
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Components
{
    public class AttackByTurnEvent : BaseSAEvent
    {
        public AttackByTurnEvent()
        {
            skillEventType = SkillEventType.AttackByTurn;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            if (_entity.targets == null || _entity.targets.Count == 0)
            {
                return;
            }
            // findTargetIndex persists on the owner between starts, so it wraps to 0 once past the
            // end; for example, 3 targets with index 3 restart at entry 0.
            if (_entity.findTargetIndex >= _entity.targets.Count)
            {
                _entity.findTargetIndex = 0;
            }
            // Removing an entry shifts the next one into the same slot, so the loop re-checks that
            // index until a living target is found or the list empties.
            while ( _entity.targets[_entity.findTargetIndex] == null || _entity.targets[_entity.findTargetIndex].go == null || _entity.targets[_entity.findTargetIndex].fightData.hp <= 0)
            {
                _entity.targets.RemoveAt(_entity.findTargetIndex);
                if (_entity.targets.Count == 0)
                {
                    return;
                }
                if (_entity.findTargetIndex >= _entity.targets.Count)
                {
                    _entity.findTargetIndex = 0;
                    // After wrapping to 0, the loop checks entry 0 again.
                    continue;
                }
            }
            if (_entity.findTargetIndex >= _entity.targets.Count)
            {
                _entity.findTargetIndex = 0;
            }
            CharacterEntity target = _entity.targets[_entity.findTargetIndex];
            if (target.fightData.hp <= 0)
            {
                return;
            }
            _entity.StartCoroutine(AttackTargetCor(target));
            // The index advances after the coroutine starts, so the next event start moves on to
            // the following target.
            _entity.findTargetIndex++;
        }

        IEnumerator AttackTargetCor(CharacterEntity target)
        {
            AttackByTurnSkillEventModel attackByTurnModel = this.model as AttackByTurnSkillEventModel;
            PlayEffect(attackByTurnModel.effectPath, attackByTurnModel.effectSocket, target, attackByTurnModel.effectDuration);
            yield return new WaitForSeconds(attackByTurnModel.missileDelayTime);
            CreateMissile(target);
            yield return new WaitForSeconds(attackByTurnModel.delayTime);
            int deltaHp = target.BeatenBackClient(_entity.fightData, _entity, null, attackByTurnModel.beatenEffectInfo, attackByTurnModel.hitPercent);
            // Buffs are rolled only when BeatenBackClient returns zero or less.
            if (deltaHp <= 0 )
            {
                for (int i = 0; i < attackByTurnModel.buffList.Count; ++i)
                {
                    // Each buff rolls on its own, and the buff applies when the roll from 0 to 100
                    // is below its rate; a rate of 30 applies about 30 percent of the time.
                    float rndValue = Random.Range(0, 100.0f);
                    if (rndValue < attackByTurnModel.buffList[i].rate)
                    {
                        target.AddBuff(attackByTurnModel.buffList[i].buffID, _entity, false);
                    }
                }
            }
        }

        void PlayEffect(string path,int socket,CharacterEntity target,float duration)
        {
            if (path != string.Empty)
            {
                EffectModel effectMode = new EffectModel();
                effectMode.id = Main.GetEntityManager().CreateID();
                effectMode.path = path;
                effectMode.duration = duration;
                effectMode.play = true;
                effectMode.push = true;
                effectMode.isOnSocket = true;
                EffectEntity effectEntity = Main.GetEntityManager().OnSpawn<EffectEntity>(effectMode);
                effectEntity.transform.position = target.GetPosition();
            }
        }

        void CreateMissile(CharacterEntity target)
        {
            AttackByTurnSkillEventModel attackByTurnModel = this.model as AttackByTurnSkillEventModel;
            if(attackByTurnModel.missilePath == string.Empty)
            {
                return;
            }
            // socketId must index into the owner's socket list.
            Vector3 position = _entity.socketList[attackByTurnModel.socketId].transform.position;
            EmptyMissileEntityModel entityModel = new EmptyMissileEntityModel();
            entityModel.id = Main.GetEntityManager().CreateID();
            entityModel.position = position;
            entityModel.path = attackByTurnModel.missilePath;
            entityModel.owner = _entity;
            entityModel.target = target;
            // Speed is distance divided by delayTime, so the missile arrives as the coroutine's
            // second wait ends; for example, 6 units with delayTime 0.5 gives speed 12.
            entityModel.speed = Vector3.Distance(target.GetPosition(), position) / attackByTurnModel.delayTime;
            EmptyMissileEntity missileEntity = Main.GetEntityManager().OnSpawn<EmptyMissileEntity>(entityModel);
            missileEntity.name = "EmptyMissileEntity";
        }
    }
}
