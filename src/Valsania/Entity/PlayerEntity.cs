/*
 * Sets up the player's main character: on load it registers itself as the entity manager's
 * playerEntity, takes stats from the level config for its type and level, and joins the self
 * team's front row. Clear marks it dead and, unless a rebirth talent steps in during a fight,
 * locks skill button 4, resets cooldowns and starts a revive countdown. The countdown brings the
 * player back after 14 s of unpaused time plus a 1 s effect delay. Moving while idle resets skill
 * cooldown and animation. OnLeaveScene closes the player's views and clears the playerEntity
 * reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Horizon;
using Horizon.Model;
using Valsania.Manager;

namespace Valsania.Entity
{
    public class PlayerEntity : CharacterEntity
    {
        public float attractDistance;

        private CharacterLevelPropertyConfig _config;
        private CharacterInfoConfig _infoConfig;

        public PlayerEntity() : base()
        {

        }

        public override void LoadFinish()
        {
            base.LoadFinish();

            entityType = EntityType.Player;

            shapeData = new BaseShapeInfo();

            isEnemy = false;

            // Set here and cleared again in OnLeaveScene.
            Main.GetEntityManager().playerEntity = this;

            AddYingziEffect();

            int level = Main.GetGameManager().GetLevel(type);

            _infoConfig = CharacterInfoConfig.GetCharacterInfoConfig(type);

            _config = CharacterLevelPropertyConfig.GetConfig(type, level);

            fightData.hp = _config.hp;
            fightData.maxHP = _config.hp;
            fightData.fightData[1] = _config.atk;
            fightData.fightData[4] = _config.mag;
            fightData.fightData[7] = _config.def;
            fightData.fightData[10] = _config.mag_def;
            fightData.fightData[13] = _config.crt;
            // The speed slot is fixed at 300 instead of coming from the config.
            fightData.fightData[16] = 300;

            isMagic = _config.isMagic == 1;

            fightData.refreshFightPerData();

            ShowProgress();

            OnSpawn();
            characterInfo.isFront = true;
            Main.GetSelfTeamManager().AddFront(this);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            gameObject.SetActive(true);

            Main.GetSelfTeamManager().AddFront(this);

            // Index 4 is the player's skill button; Clear locks the same index.
            Main.GetNotificationManager().SendNotification("ResetSkillBtn", new object[] { 4, this });
        }

        public override void ShowProgress()
        {
            base.ShowProgress();

            Main.GetUIManager().ShowProgress(_model.id, EProgress3DType.Player, Camera.main, go, new Vector3(0f, characterInfo.progressHeight, 0f), ((float)fightData.hp / (float)fightData.maxHP), name, EHeroType.douluo01, string.Empty);
        }

        public override void Show3DLabel(int value)
        {
            base.Show3DLabel(value);
            // The value also appears as a green 3D label 0.8 above the model.
            Main.GetUIManager().Show3DLabel(ELabel3DType.heroBloodLabel, Camera.main, go, new Vector3(0f, 0.8f, 0f), value.ToString(), Color.green);
        }

        public void Update()
        {
            base.Update();
            if (!IsLoadFinish)
            {
                return;
            }
            if (isStop)
            {
                return;
            }
        }

        public override void OnDeSpawn()
        {
            Main.GetSelfTeamManager().RemoveFront(this);
        
            gameObject.SetActive(false);

            Main.GetUIManager().ShowProgress(_model.id, EProgress3DType.PlayerBlue, Camera.main, go, new Vector3(0f, characterInfo.progressHeight, 0f), 0f, name, EHeroType.douluo01, string.Empty);

            // Every character that had this player as its target is released before the attract
            // list is emptied.
            for (int i = 0; i < attractList.Count; i++)
            {
                attractList[i].target = null;
            }
            attractList.Clear();

            base.OnDeSpawn();
        }

        /// <summary>
        /// base.OnDeSpawn and the isDead flag run before the rebirth check, so they apply even when
        /// rebirth returns early.
        /// </summary>
        public override void Clear()
        {
            if (characterInfo.isDead)
            {
                return;
            }

            base.OnDeSpawn();
            characterInfo.isDead = true;

            // 检测持有重生天赋
            if (Main.isFighting)
            {
                bool isRebirth = Main.GetTalentManager().Deal(TalentType.RebirthTalent, new object[] { this });
                if (isRebirth)
                {
                    return;
                }
            }

            if (_yingzi != null)
            {
                _yingzi.gameObject.SetActive(false);
            }

            Main.GetNotificationManager().SendNotification("SetSkillBtnLock", new object[] { 4, this });

            skillController.ResetAllCD();

            // Started on Main's instance, so the countdown runs while this entity is despawned.
            // The 15 s sent to the UI equals the 14 s countdown plus the 1 s wait after the revive
            // effect.
            Main.GetInstance().StartCoroutine(ReviveCountdown());
            Main.GetNotificationManager().SendNotification("ZhujueDead", new object[] { skillController.skillList[0], 15f });
        }

        public override void OnLeaveScene()
        {
            base.OnLeaveScene();
            Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
            Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
            Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
            Main.GetEntityManager().playerEntity = null;
        }

        public override bool CanBuffBeAdded(BaseBuffModel buffModel)
        {
            if (base.CanBuffBeAdded(buffModel))
            {
                return true;
            }
            if (buffModel.buffTargetType == BuffTargetType.Player)
            {
                return true;
            }
            return false;
        }

        public void NormalSkillFinishEvent()
        {
            Debug.LogError("111111");
        }

        public override bool PlaySpecialSkill(int index)
        {
            // Move effects are disabled only when the base actually started the special skill.
            if (base.PlaySpecialSkill(index))
            {
                SetMoveEffectDisable();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ignored unless skillCanConcel is set. A running skill is stopped first, then the new one
        /// plays with needMove true.
        /// </summary>
        public void PlaySpecialSkillBySkillId(int skillId)
        {
            if (!characterInfo.skillCanConcel)
            {
                return;
            }

            if (state == StateType.SkillState)
            {
                StopCurrentSkill();
            }

            PlaySkill(skillId, true);
        }

        public override void PlaySkill(int skillID, bool needMove)
        {
            base.PlaySkill(skillID, needMove);
        }

        public override void MoveTowards(Vector2 angle)
        {
            // Only in IdleState does it move, reset the skill controller's cooldown and animation
            // and call SkillFinish; in every state, the requested direction is stored.
            if (state == StateType.IdleState)
            {
                base.MoveTowards(angle);

                if (skillController != null)
                {
                    skillController.ResetCD();
                    skillController.FinishAnimation();
                }
                SkillFinish();
            }

            _direction = angle;
        }

        public override void Dead()
        {
            base.Dead();

            if (!string.IsNullOrEmpty(_infoConfig.dead_audio))
            {
                Main.GetAudioManager().PlayAudio(_infoConfig.dead_audio, false, Camera.main.transform, false);
            }

            ShowProgress();

            Main.GetSelfTeamManager().RemoveFront(this);

            Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
        }

        /// <summary>
        /// Adds frame time only on unpaused frames until 14 s have passed, and stops if the fight
        /// has ended. It then plays the revive effect, waits 1 s, revives through the self team
        /// manager and returns the player to the front row.
        /// </summary>
        private IEnumerator ReviveCountdown()
        {
            float tick = 0f;
            while (tick < 14f)
            {
                if (Main.GetGameManager().isPause)
                {
                    yield return null;
                }
                else
                {
                    tick += Time.deltaTime;
                    yield return null;
                }
            }

            if (!Main.isFighting)
            {
                yield break;
            }

            if (isStop)
            {
                yield return 0;
            }

            PlayReviveEffect();

            yield return new WaitForSeconds(1f);

            Main.GetSelfTeamManager().RevivePlayer();

            Main.GetSelfTeamManager().AddFront(this);

            Main.GetAudioManager().PlayAudio("audio/character/pc/revive", false, Camera.main.transform, false);
        }

        /// <summary>
        /// Shows _yingzi again and spawns a pooled 5 s revive effect at the player's position, with
        /// a fresh entity id.
        /// </summary>
        private void PlayReviveEffect()
        {
            if (_yingzi != null)
            {
                _yingzi.gameObject.SetActive(true);
            }

            EffectModel effectModel = EffectModelPool.GetInstance().Pop();
            effectModel.path = "Go/revive_effect/revive_effect";
            effectModel.play = true;
            effectModel.push = true;
            effectModel.duration = 5f;
            effectModel.isOnSocket = true;
            effectModel.id = Main.GetEntityManager().CreateID();
            effectModel.position = GetPosition();

            Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
        }
    }
}
