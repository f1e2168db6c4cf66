/*
 * Sets up a player-side guard once its model has loaded. Stats come from the level config for its
 * type at the player's level, it joins the self team in the back row, and it may start a tutorial
 * skill. OnSpawn and OnDeSpawn add it to and remove it from the self team, reset its skill button
 * and show or hide it. During fights, Clear first lets a rebirth talent cancel the removal, then
 * tells its slot the guard is gone. Dead plays the death sound, leaves the front or back list and
 * locks the skill button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Horizon;
using Horizon.Model;
using Valsania.Manager;

namespace Valsania.Entity
{
    public class GuardEntity : CharacterEntity
    {
        public bool needShow = false;
        /// <summary>
        /// Skill button slot sent with ResetSkillBtn and SetSkillBtnLock.
        /// </summary>
        public int index;
        /// <summary>
        /// Slot holding this guard; told through GuardDead when the guard is cleared or leaves the
        /// scene.
        /// </summary>
        public SlotEntity slotEntity;

        private CharacterLevelPropertyConfig _config;
        private CharacterInfoConfig _infoConfig;

        public GuardEntity()
            : base()
        {

        }

        public override void LoadFinish()
        {
            base.LoadFinish();

            fieldOfView = 20;
            entityType = EntityType.Soldier;

            shapeData = new BaseShapeInfo();

            isEnemy = false;

            SetLayer("Guard", go);

            AddYingziEffect();

            int level = Main.GetGameManager().GetLevel(type);

            _config = CharacterLevelPropertyConfig.GetConfig(type, level);
            _infoConfig = CharacterInfoConfig.GetCharacterInfoConfig(type);

            fightData.speed = 0f;

            // hp and maxHP come from the config only while hp still equals 100; any other hp
            // already in fightData is kept, along with the existing maxHP.
            if (fightData.hp == 100)
            {
                fightData.hp = _config.hp;
                fightData.maxHP = _config.hp;
            }
            fightData.fightData[1] = _config.atk;
            fightData.fightData[4] = _config.mag;
            fightData.fightData[7] = _config.def;
            fightData.fightData[10] = _config.mag_def;
            fightData.fightData[13] = _config.crt;

            isMagic = _config.isMagic == 1;

            fightData.refreshFightPerData();

            // OnSpawn runs inside LoadFinish, so loading alone registers the guard with the self
            // team and resets its skill button.
            OnSpawn();

            ShowProgress();

            characterInfo.isFront = false;
            // Always joins the back row. OnDeSpawn and Dead use isFront to choose between
            // RemoveFront and RemoveBack.
            Main.GetSelfTeamManager().AddBack(this);

            NewTeachUseSkill();
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            Main.GetSelfTeamManager().AddItem(this);

            gameObject.SetActive(true);

            ShowProgress();

            Main.GetNotificationManager().SendNotification("ResetSkillBtn", new object[] { index, this });
        }

        public override void OnDeSpawn()
        {
            if (characterInfo.isFront)
            {
                Main.GetSelfTeamManager().RemoveFront(this);
            }
            else
            {
                Main.GetSelfTeamManager().RemoveBack(this);
            }

            Main.GetSelfTeamManager().RemoveItem(this);
            
            gameObject.SetActive(false);

            // After despawn, the bar is drawn with a 0 fill.
            Main.GetUIManager().ShowProgress(_model.id, EProgress3DType.PlayerBlue, Camera.main, go, new Vector3(0f, characterInfo.progressHeight, 0f), 0f, name, EHeroType.douluo01, string.Empty);
        }

        /// <summary>
        /// A true RebirthTalent result aborts the clear and leaves the guard in place; outside
        /// fights, rebirth is not checked. isDead is set only after the base clear, and the check
        /// on it stops a second Clear from repeating the steps.
        /// </summary>
        public override void Clear()
        {
            if (characterInfo.isDead)
            {
                return;
            }

            // 检测持有重生天赋
            if (Main.isFighting)
            {
                bool isRebirth = Main.GetTalentManager().Deal(TalentType.RebirthTalent, new object[] { this });
                if (isRebirth)
                {
                    return;
                }
            }

            if (slotEntity != null)
            {
                slotEntity.GuardDead();
            }

            Main.GetSelfTeamManager().RemoveItem(this);

            base.Clear();

            characterInfo.isDead = true;
        }

        public override void OnLeaveScene()
        {
            base.OnLeaveScene();

            if (slotEntity != null)
            {
                slotEntity.GuardDead();
            }

            Main.GetSelfTeamManager().RemoveItem(this);
        }

        public override void Dead()
        {
            base.Dead();

            if (!string.IsNullOrEmpty(_infoConfig.dead_audio))
            {
                Main.GetAudioManager().PlayAudio(_infoConfig.dead_audio, false, Camera.main.transform, false);
            }

            if (characterInfo.isFront)
            {
                Main.GetSelfTeamManager().RemoveFront(this);
            }
            else
            {
                Main.GetSelfTeamManager().RemoveBack(this);
            }

            ShowProgress();

            Main.GetNotificationManager().SendNotification("SetSkillBtnLock", new object[] { index, this });
        }

        public override void ShowProgress()
        {
            base.ShowProgress();

            if (go != null)
            {
                // 这里弄个模型，用的是bluebar，灵扇
                Main.GetUIManager().ShowProgress(_model.id, EProgress3DType.PlayerBlue, Camera.main, go, new Vector3(0f, characterInfo.progressHeight, 0f), ((float)fightData.hp / (float)fightData.maxHP), name, EHeroType.douluo01, string.Empty);
            }
        }

        public override void Show3DLabel(int value)
        {
            base.Show3DLabel(value);
        }

        public override void PlaySkill(int skillID, bool needMove)
        {
            base.PlaySkill(skillID, needMove);
        }

        public override bool CanBuffBeAdded(BaseBuffModel buffModel)
        {
            // Accepts whatever the base accepts, plus buffs targeting Guard.
            if (base.CanBuffBeAdded(buffModel))
            {
                return true;
            }
            if (buffModel.buffTargetType == BuffTargetType.Guard)
            {
                return true;
            }
            return false;
        }

        //[NEWBIE_TEACH_YUNSHEN]
        private void NewTeachUseSkill()
        {
            // Types 300 and 201 each trigger their tutorial once. The step is marked passed as
            // soon as the coroutine starts, so later loads skip it.
            if (type == 300)
            {
                if (!Main.GetNewTeachManager().IsPass(NewTeachType.Teach_8))
                {
                    Main.GetInstance().StartCoroutine(MasterPlaySkill());
                    Main.GetNewTeachManager().SetPass(NewTeachType.Teach_8);
                }
            }
            else if (type == 201)
            {
                if (!Main.GetNewTeachManager().IsPass(NewTeachType.Teach_10))
                {
                    Main.GetInstance().StartCoroutine(SniperPlaySkill());
                    Main.GetNewTeachManager().SetPass(NewTeachType.Teach_10);
                }
            }
        }

        /// <summary>
        /// After 0.5 s, stops any running skill so that special skill 0 can start.
        /// </summary>
        private IEnumerator MasterPlaySkill()
        {
            yield return new WaitForSeconds(0.5f);
            if (state == StateType.SkillState)
            {
                skillController.StopCurrentSkill();
            }

            PlaySpecialSkill(0);
        }

        private IEnumerator SniperPlaySkill()
        {
            yield return new WaitForSeconds(0.5f);
            if (state == StateType.SkillState)
            {
                skillController.StopCurrentSkill();
            }

            PlaySpecialSkill(0);
        }
    }
}
