/*
 * Sets up an enemy character once its model has loaded. Its stats come from a per-type config and
 * are scaled by LevelManager.difficulty, then its health bar is shown, and the enemy is cleared at
 * once if no fight is running. Summoned enemies (isCall) count duration down every frame and die
 * when it runs out. Dead releases the enemy's target links and selection highlight, counts the
 * kill, and awards jingshi plus Xunzhang, talent stone, Jinbi and Zuanshi drops; the last two
 * follow a short coroutine delay. Clear and OnLeaveScene remove it from the enemy team manager,
 * and Clear also removes it from its owner's callEntityList.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Horizon;
using Horizon.Model;
using Valsania.Manager;

namespace Valsania.Entity
{
    public class EnemyEntity : CharacterEntity
    {
        public int jingshi;
        public CharacterEntity attacker;
        /// <summary>
        /// When true, Update counts duration down in seconds and kills the enemy once it reaches 0
        /// or below.
        /// </summary>
        public bool isCall;
        public float duration;
        /// <summary>
        /// Character that summoned this enemy; Clear removes this enemy's id from that character's
        /// callEntityList.
        /// </summary>
        public CharacterEntity owner;
        public int round;
        /// <summary>
        /// Filled in LoadFinish from the enemy's type. Dead and DeadAudioCor read cost, type and
        /// dead_audio from it, so they rely on loading having finished.
        /// </summary>
        private EnemyLevelPropertyConfig _config;

        public EnemyEntity()
            : base()
        {

        }

        public override void LoadFinish()
        {
            // Runs first, so every field assigned below is set after the base setup and wins over
            // whatever the base assigned.
            base.LoadFinish();
            entityType = EntityType.EnemySoldier;

            shapeData = new BaseShapeInfo();

            isEnemy = true;

            AddYingziEffect();

            SetLayer("Enemy", go);

            // Keyed by type only, not by a level, unlike the configs used by PlayerEntity and
            // GuardEntity.
            _config = EnemyLevelPropertyConfig.GetConfig(type);

            fightData.hp = _config.hp;
            fightData.fightData[1] = _config.atk;
            fightData.fightData[4] = _config.mag;
            fightData.fightData[7] = _config.def;
            fightData.fightData[10] = _config.mag_def;
            fightData.fightData[13] = _config.crt;
            // Speed is truncated to int when stored.
            fightData.fightData[16] = (int)_config.speed;

            // Difficulty scales hp and the two slots filled from atk and mag. Defence, crit and
            // speed are never scaled, and any difficulty outside 1–4 keeps the config values.
            // Example: hp 1000 and atk 50 at difficulty 2 become 1600 and 80. At difficulty 4, hp
            // is multiplied by 2.5 but the two attack slots by 2.4.
            if (LevelManager.difficulty == 0)
            {
                fightData.hp = fightData.hp;
            }
            else if (LevelManager.difficulty == 1)
            {
                fightData.hp = (long)(fightData.hp * 1.3f);
                fightData.fightData[1] = (int)(fightData.fightData[1] * 1.3f);
                fightData.fightData[4] = (int)(fightData.fightData[4] * 1.3f);
            }
            else if (LevelManager.difficulty == 2)
            {
                fightData.hp = (long)(fightData.hp * 1.6f);
                fightData.fightData[1] = (int)(fightData.fightData[1] * 1.6f);
                fightData.fightData[4] = (int)(fightData.fightData[4] * 1.6f);
            }
            else if (LevelManager.difficulty == 3)
            {
                fightData.hp = (long)(fightData.hp * 2f);
                fightData.fightData[1] = (int)(fightData.fightData[1] * 2f);
                fightData.fightData[4] = (int)(fightData.fightData[4] * 2f);
            }
            else if (LevelManager.difficulty == 4)
            {
                fightData.hp = (long)(fightData.hp * 2.5f);
                fightData.fightData[1] = (int)(fightData.fightData[1] * 2.4f);
                fightData.fightData[4] = (int)(fightData.fightData[4] * 2.4f);
            }

            // maxHP is copied after the scaling, so the health bar starts full at the scaled
            // value.
            fightData.maxHP = fightData.hp;
            
            isMagic = _config.isMagic == 1;
            
            // Runs only after every raw stat, including the difficulty scaling, has been written.
            fightData.refreshFightPerData();

            ShowProgress();

            // An enemy that finishes loading while no fight is running is cleared straight away.
            if (!Main.isFighting)
            {
                Clear();
            }
        }

        public void Update()
        {
            base.Update();

            // Only living summoned enemies time out. hp is forced to 0 before Dead, so the health
            // bar redrawn inside Dead shows an empty fill.
            if (isCall && fightData.hp > 0)
            {
                duration -= Time.deltaTime;
                if (duration <= 0)
                {
                    fightData.hp = 0;
                    Dead();
                }
            }
        }

        public override void ShowProgress()
        {
            base.ShowProgress();

            // A progressHeight of 0 means this enemy gets no health bar.
            if (characterInfo.progressHeight == 0)
            {
                return;
            }

            // The fill is hp / maxHP as floats; for example, 400 of 1600 gives 0.25.
            Main.GetUIManager().ShowProgress(_model.id, EProgress3DType.Monster, Camera.main, go, new Vector3(0f, characterInfo.progressHeight, 0f), ((float)fightData.hp / (float)fightData.maxHP), name, EHeroType.douluo01, string.Empty);
        }

        public override void Show3DLabel(int value)
        {
            base.Show3DLabel(value);
        }

        /// <summary>
        /// Does nothing once characterInfo.isDead is set. Otherwise it stops a pending load
        /// coroutine, drops the selection highlight if the player team targets this enemy, and
        /// removes the enemy from its owner's summoned list and from the enemy team, all before the
        /// base teardown.
        /// </summary>
        public override void Clear()
        {
            if (characterInfo.isDead)
            {
                return;
            }

            if (_loadCor != null)
            {
                StopCoroutine(_loadCor);
            }

            if (Main.GetSelfTeamManager().target == this)
            {
                Dark();
            }

            if (owner != null)
            {
                // The summoned list is keyed by the model id cast to int.
                if (owner.callEntityList.ContainsKey((int)_model.id))
                {
                    owner.callEntityList.Remove((int)_model.id);
                }
            }

            Main.GetEnemyTeamManager().RemoveEnemy(this);

            base.Clear();
        }

        public override void OnLeaveScene()
        {
            base.OnLeaveScene();

            Main.GetEnemyTeamManager().RemoveEnemy(this);
        }

        public override void Dead()
        {
            // A second call after the state has become DeadState returns here, so the kill count
            // and drops are not granted again.
            if (state == StateType.DeadState)
            {
                return;
            }

            // Breaks the link with the character this enemy targets: removes itself from that
            // character's attractList and clears that character's target if it points back here.
            if (target != null)
            {
                if (target.attractList.Contains(this))
                {
                    target.attractList.Remove(this);
                }
                if (target.target == this)
                {
                    target.target = null;
                }
                target = null;
            }

            if (Main.GetSelfTeamManager().target == this)
            {
                Dark();
            }

            // Base death handling runs after the links are cleared and before the bar refresh and
            // rewards.
            base.Dead();

            ShowProgress();

            // Started on Main's instance, so the delayed sound and drops do not depend on this
            // entity staying active.
            Main.GetInstance().StartCoroutine(DeadAudioCor());

            Main.GetGameManager().AddKillEnemyCount();

            // The KILL_ENEMY task check is passed the enemy's config type.
            Main.GetTaskManager().CheckTaskFinish(TaskType.KILL_ENEMY, new object[] { _config.type });

            // 掉落经实
            CoinManager.GetInstance().AddCoin(CoinType.jingshi, _config.cost);
            // Sends the new jingshi total, not the amount just added.
            Main.GetNotificationManager().SendNotification("SetJingshiValue", new object[] { CoinManager.GetInstance().GetCoin(CoinType.jingshi) });

            // 掉落魂环
            DorpXunzhang();

            // 掉落天赋石
            DropTalentStone();
        }

        /// <summary>
        /// Waits 0.4 s, plays the configured death sound if there is one, then rolls the Jinbi and
        /// Zuanshi drops, but only for enemies with canBeAttack set.
        /// </summary>
        private IEnumerator DeadAudioCor()
        {
            yield return new WaitForSeconds(0.4f);
            if (!string.IsNullOrEmpty(_config.dead_audio))
            {
                Main.GetAudioManager().PlayAudio(_config.dead_audio, false, Camera.main.transform, false);
            }
            if (characterInfo.canBeAttack)
            {
                DropJinbi();
                DropZuanshi();
            }
        }

        /// <summary>
        /// Accepts a buff the base accepts, or one whose target type matches this enemy. Fly buffs
        /// need a fly enemy and Dun buffs a dun enemy. Monster buffs apply to any non-Boss enemy
        /// and Boss buffs only to Boss enemies. Everything else is refused.
        /// </summary>
        public override bool CanBuffBeAdded(BaseBuffModel buffModel)
        {
            if (base.CanBuffBeAdded(buffModel))
            {
                return true;
            }
            if (characterInfo.characterType == CharacterType.fly && buffModel.buffTargetType == BuffTargetType.Fly)
            {
                return true;
            }
            if (characterInfo.characterType == CharacterType.dun && buffModel.buffTargetType == BuffTargetType.Dun)
            {
                return true;
            }
            if (buffModel.buffTargetType == BuffTargetType.Monster)
            {
                if (characterInfo.enemyType != EnemyType.Boss)
                {
                    return true;
                }
            }
            if (buffModel.buffTargetType == BuffTargetType.Boss)
            {
                if (characterInfo.enemyType == EnemyType.Boss)
                {
                    return true;
                }
            }
            return false;
        }

        public override int BeatenBackClient(FightData attackerFightData, CharacterEntity attacker, BeatenModel beatenInfo, BeatenEffectModel beatenEffectModel, float skillCof = 1f)
        {
            // With immuneBack, hits from an attacker that is not at the front return 0 without
            // reaching the base at all.
            if (characterInfo.immuneBack && !attacker.characterInfo.isFront)
            {
                return 0;
            }

            // This base result is what every later path returns; the code below only adds buffs
            // and displacement.
            int value = base.BeatenBackClient(attackerFightData, attacker, beatenInfo, beatenEffectModel, skillCof);

            if (characterInfo.characterType == CharacterType.fly)
            {
                // A fly enemy hit by an attacker of type 201 gets the talent manager's
                // controlFlyBuffId buff.
                if (attacker.type == 201)
                {
                    AddBuff(Main.GetTalentManager().controlFlyBuffId, attacker, true);
                }
            }

            if (characterInfo.characterType == CharacterType.dun)
            {
                if (attacker.type == 400)
                {
                    // Range(0, 100) gives 0–99. A controlShieldPercent of 30 therefore succeeds on
                    // rolls 0–29, a 30% chance; 0 never succeeds and 100 or more always does.
                    int val = UnityEngine.Random.Range(0, 100);
                    if (Main.GetTalentManager().controlShieldPercent > val)
                    {
                        AddBuff(Main.GetTalentManager().controlShieldBuffId, attacker, true);
                    }
                }
            }

            // No displacement while casting a skill that cannot be broken, while controlled,
            // without beaten info, once hp is 0 or below, or for a Boss.
            if (state == StateType.SkillState && !skillController.CanCurrentSkillBeBreak())
            {
                return value;
            }
            
            if (state == StateType.ControlState)
            {
                return value;
            }

            if (beatenInfo == null)
            {
                return value;
            }

            if (fightData.hp <= 0)
            {
                return value;
            }

            if (characterInfo.enemyType == EnemyType.Boss)
            {
                return value;
            }

            // Knock-back, attract and breakup each apply when their value is non-zero, and several
            // can apply in turn, each setting BeatenState. If canBeHitBack is false, the method
            // returns at the first one present.
            if (beatenInfo.backDuration != 0f)
            {
                if (!characterInfo.canBeHitBack)
                {
                    return value;
                }
                MoveTo(GetPosition());
                state = StateType.BeatenState;
                beatenController.BeatenBack(beatenInfo.backDuration, beatenInfo.backSpeed);
            }

            if (beatenInfo.attractPercent != 0)
            {
                if (!characterInfo.canBeHitBack)
                {
                    return value;
                }
                state = StateType.BeatenState;
                // The pull is towards attackerFightData.owner, not towards the attacker argument.
                beatenController.Attract(attackerFightData.owner.GetPosition(), beatenInfo.attractPercent);
            }

            if (beatenInfo.breakupDuration != 0)
            {
                if (!characterInfo.canBeHitBack)
                {
                    return value;
                }
                state = StateType.BeatenState;
                beatenController.Breakup(beatenInfo.breakupDuration, beatenInfo.breakupSpeed, attackerFightData.owner.GetPosition());
            }

            return value;
        }

        /// <summary>
        /// Moves the enemy team manager's single shared selectEffect under this enemy and shows it,
        /// so only one enemy carries it at a time. Enemies with hp 0 or below are skipped.
        /// </summary>
        public void Bright()
        {
            if (fightData.hp <= 0)
            {
                return;
            }

            Vector3 vect = socketList[0].transform.position;

            if (Main.GetEnemyTeamManager().selectEffect != null)
            {
                Main.GetEnemyTeamManager().selectEffect.go.SetActive(true);
                Main.GetEnemyTeamManager().selectEffect.go.transform.parent = go.transform;
                Main.GetEnemyTeamManager().selectEffect.go.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Clears the player team's target, then detaches and hides the shared selectEffect. It
        /// does not check that the effect currently sits on this enemy.
        /// </summary>
        public void Dark()
        {
            Main.GetSelfTeamManager().target = null;

            if (Main.GetEnemyTeamManager().selectEffect != null && Main.GetEnemyTeamManager().selectEffect.go != null)
            {
                Main.GetEnemyTeamManager().selectEffect.go.transform.parent = null;
                Main.GetEnemyTeamManager().selectEffect.go.SetActive(false);
            }
        }

        private void DropJinbi()
        {
            // Difficulty picks the base range and a 0.2 chance; any other difficulty value drops
            // nothing.
            switch (LevelManager.difficulty)
            {
                case 0:
                    DropJinbi(1, 4, 0.2f);
                    break;
                case 1:
                    DropJinbi(2, 5, 0.2f);
                    break;
                case 2:
                    DropJinbi(2, 7, 0.2f);
                    break;
                case 3:
                    DropJinbi(3, 10, 0.2f);
                    break;
                case 4:
                    DropJinbi(4, 12, 0.2f);
                    break;
            }
        }

        /// <summary>
        /// Jingying enemies raise the chance to 0.3 and double the range; Boss enemies raise it to
        /// 0.4 and triple it. The int Range excludes max, so a Jingying at difficulty 2 rolls 4–13
        /// with a 30% chance. The amount is added to MyGameManager.dropJinbi and announced just
        /// above socket 2.
        /// </summary>
        private void DropJinbi(int min, int max, float percent)
        {
            if (characterInfo.enemyType == EnemyType.Jingying)
            {
                percent = 0.3f;
                min = (int)(min * 2f);
                max = (int)(max * 2f);
            }
            else if (characterInfo.enemyType == EnemyType.Boss)
            {
                percent = 0.4f;
                min = (int)(min * 3f);
                max = (int)(max * 3f);
            }

            float vv = UnityEngine.Random.Range(0f, 1f);
            if (percent > vv)
            {
                int val = UnityEngine.Random.Range(min, max);

                MyGameManager.dropJinbi += val;

                Main.GetNotificationManager().SendNotification("DropJinbi", new object[] { val, GetSocketPosition(2) + new Vector3(0f, 0.1f, 0f) });
            }
        }

        private void DropZuanshi()
        {
            // Normal enemies never drop Zuanshi; all others use a fixed 0.2 chance.
            if (characterInfo.enemyType == EnemyType.Normal)
            {
                return;
            }
            switch (LevelManager.difficulty)
            {
                case 0:
                    DropZuanshi(1, 3);
                    break;
                case 1:
                    DropZuanshi(2, 5);
                    break;
                case 2:
                    DropZuanshi(2, 6);
                    break;
                case 3:
                    DropZuanshi(3, 8);
                    break;
                case 4:
                    DropZuanshi(3, 9);
                    break;
            }
        }

        /// <summary>
        /// max is exclusive, so difficulty 3 (3, 8) yields 3–7. The amount goes to
        /// MyGameManager.dropZuanshi and is announced 0.8 above socket 2.
        /// </summary>
        private void DropZuanshi(int min, int max)
        {
            float vv = UnityEngine.Random.Range(0f, 1f);
            if (0.2f > vv)
            {
                int val = UnityEngine.Random.Range(min, max);

                MyGameManager.dropZuanshi += val;

                Main.GetNotificationManager().SendNotification("DropZuanshi", new object[] { val, GetSocketPosition(2) + new Vector3(0f, 0.8f, 0f) });
            }
        }

        /// <summary>
        /// Nothing drops while MyGameManager.dropXunzhang is above 0 or while CoinManager disallows
        /// it. Jingying enemies drop with a chance that rises with difficulty from 0.1 to 0.4, and
        /// Boss enemies always drop. Each drop increments the counter, which blocks further drops,
        /// and records the drop time in CoinManager.
        /// </summary>
        private void DorpXunzhang()
        {
            if (MyGameManager.dropXunzhang > 0)
            {
                return;
            }

            bool canDropXunzhang = CoinManager.GetInstance().CanDropXunzhang();
            if (!canDropXunzhang)
            {
                return;
            }

            switch (characterInfo.enemyType)
            {
                case EnemyType.Jingying:
                    // An unknown difficulty leaves this at 0, so no drop happens.
                    float random = 0f;
                    switch (LevelManager.difficulty)
                    {
                        case 0:
                            random = 0.1f;
                            break;
                        case 1:
                            random = 0.2f;
                            break;
                        case 2:
                            random = 0.3f;
                            break;
                        case 3:
                            random = 0.35f;
                            break;
                        case 4:
                            random = 0.4f;
                            break;
                    }

                    float vv = UnityEngine.Random.Range(0f, 1f);
                    if (vv < random)
                    {
                        MyGameManager.dropXunzhang++;
                        Main.GetNotificationManager().SendNotification("DropXunzhang", new object[] { GetSocketPosition(1), GetPosition() + new Vector3(1f, 0f, 0f) });

                        CoinManager.GetInstance().SetDropXunzhangTime();
                    }
                    break;
                case EnemyType.Boss:
                    MyGameManager.dropXunzhang++;
                    Main.GetNotificationManager().SendNotification("DropXunzhang", new object[] { GetSocketPosition(1), GetPosition() + new Vector3(1f, 0f, 0f) });

                    CoinManager.GetInstance().SetDropXunzhangTime();
                    break;
            }
        }

        private void DropTalentStone()
        {
            // -1 means no talent stone has dropped yet; once one has, no more drop while that type
            // stays stored.
            if (MyGameManager.dropTianfushiType != -1)
            {
                return;
            }

            switch (characterInfo.enemyType)
            {
                case EnemyType.Jingying:
                case EnemyType.Boss:
                    // Only Jingying and Boss enemies ask the talent manager. A null item means
                    // nothing drops, and storing the returned type blocks later drops.
                    DropTalentItem dropTalent = Main.GetTalentManager().DropTalentItem();
                    if (dropTalent == null)
                    {
                        return;
                    }
                    else
                    {
                        MyGameManager.dropTianfushiType = dropTalent.talentType;
                        Main.GetNotificationManager().SendNotification("DropTianfushi", new object[] { dropTalent.talentType, dropTalent.talentLevel, GetSocketPosition(1), GetPosition() + new Vector3(1f, 0f, 0f) });
                    }
                    break;
            }
        }
    }
}
