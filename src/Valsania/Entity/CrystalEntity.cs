/*
 * Player-side character with fixed stats that the self team manager tracks, and whose loss ends
 * the fight. After the base load it overwrites hp and fight slots, joins the self team and shows a
 * blue bar. Dead stops every team's AI and the player's AI, records zero stars for the current
 * level and clears Main.isFighting, while Clear opens the lose view. A hit from a non-boss
 * attacker standing at negative x makes it target that attacker and fire its first special skill
 * before normal damage applies.
 */
using DG.Tweening;
using Valsania.Buff;
using Valsania.Manager;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Entity
{
    /// <summary>
    /// 水晶类
    /// </summary>
    public class CrystalEntity : CharacterEntity
    {
        public CrystalEntity()
        {
        }

        public override void LoadFinish()
        {
            base.LoadFinish();

            // Set after base.LoadFinish, so these values replace whatever the base load put in
            // place.
            entityType = EntityType.General;
            shapeData = new BaseShapeInfo();

            isEnemy = false;


            fightData.hp = 20;
            fightData.maxHP = 20;
            // The indexed slots must all be written before refreshFightPerData runs.
            fightData.fightData[1] = 50;
            fightData.fightData[4] = 50;
            fightData.fightData[7] = 10000000;
            fightData.fightData[10] = 10000000;
            fightData.fightData[13] = 20;
            fightData.fightData[16] = 30;
            fightData.refreshFightPerData();

            Main.GetSelfTeamManager().AddItem(this);
            SetLayer("Shuijing", gameObject);
            ShowProgress();

        }

        public override void Clear()
        {


            // Checked here as well, so the lose view opens and the team entry is removed only
            // once; base.Clear has the same guard.
            if (characterInfo.isDead)
            {
                return;
            }
            Main.GetNotificationManager().SendNotification("OpenLoseView");
            Main.GetSelfTeamManager().RemoveItem(this);
            base.Clear();
        }

        public override void Dead()
        {
            // The sound plays before base.Dead, even on a repeat call that base.Dead itself
            // ignores.
            Main.GetAudioManager().PlayAudio("audio/character/guard/shuijing_break", false, Camera.main.transform, false);

            base.Dead();

            Main.GetEnemyTeamManager().StopAI();
            Main.GetSelfTeamManager().StopAI();

            if (Main.GetEntityManager().playerEntity != null)
            {
                // Assumes the player entity has an aiController, since there is no null check
                // here.
                Main.GetEntityManager().playerEntity.aiController.StopAI();
            }
            Main.GetGameManager().levelManager.SetLevelStar(LevelManager.currentFightLevel, 0);

            Main.isFighting = false;
        }

        public override void ShowProgress()
        {
            base.ShowProgress();
            Main.GetUIManager().ShowProgress(_model.id, EProgress3DType.PlayerBlue, Camera.main, go, new Vector3(0, characterInfo.progressHeight,
                0), (float)fightData.hp / (float)fightData.maxHP, name, EHeroType.douluo01, string.Empty);
        }

        public override void Show3DLabel(int value)
        {
            base.Show3DLabel(value);
            Main.GetUIManager().Show3DLabel(ELabel3DType.heroBloodLabel, Camera.main, go, new Vector3(0, 1, 0), value.ToString(), Color.green);
        }

        public void OnApplicationQuit()
        {
            Main.GetNotificationManager().SendNotification("OpenPauseView");
        }

        public override int BeatenBackClient(FightData attackerFightData, CharacterEntity attacker, BeatenModel beatenInfo,
            BeatenEffectModel beatenEffectModel, float skillCof = 1)
        {
            // Boss attacks skip the counter. target is set before PlaySpecialSkill(0) runs, and
            // the damage path below applies either way.
            if (attacker != null && attacker.go != null && attacker.characterInfo.enemyType != EnemyType.Boss)
            {
                if (attacker.GetPosition().x < 0)
                {
                    target = attacker;
                    PlaySpecialSkill(0);
                }
            }
            return base.BeatenBackClient(attackerFightData, attacker, beatenInfo, beatenEffectModel,
                skillCof);
        }
    }
}
