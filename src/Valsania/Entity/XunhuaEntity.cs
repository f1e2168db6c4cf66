/*
 * Summoned character on the player's side. OnInit flags it as a Xunhua before the base init, and
 * on load it gets fixed stats (300 hp), joins the self team and bumps the Xunhua counter checked
 * by the KILL_ENEMY task. Update counts duration down and clears it once below 0, unless duration
 * is -1, which means no time limit.
 */
using UnityEngine;
using Horizon;
using Horizon.Model;
using Valsania.Manager;

namespace Valsania.Entity
{
    public class XunhuaEntity : CharacterEntity
    {
        public float duration;

        public XunhuaEntity()
            : base()
        {

        }

        public override void OnInit(EntityModel model)
        {
            // Set before base.OnInit, so the base init already sees the flag.
            _isXunhua = true;
            base.OnInit(model);
        }

        public override void LoadFinish()
        {
            base.LoadFinish();
            fieldOfView = 20f;
            entityType = EntityType.Soldier;

            shapeData = new BaseShapeInfo();

            isEnemy = false;

            SetLayer("CallEntity", go);

            AddYingziEffect();

            // OnSpawn runs before the fixed stats are written, so its bar uses whatever fightData
            // held then; the ShowProgress call below redraws it.
            OnSpawn();

            fightData.speed = 1.5f;
            fightData.hp = 300;
            fightData.maxHP = 300;
            fightData.fightData[1] = 20;
            fightData.fightData[4] = 20;
            fightData.fightData[7] = 5;
            fightData.fightData[10] = 5;
            fightData.fightData[13] = 50;
            fightData.fightData[16] = 100;

            fightData.refreshFightPerData();

            ShowProgress();

            characterInfo.isFront = true;

            Main.GetGameManager().killEnemyCountManager.AddXunhuaCount();
            // The task check is passed the shared Xunhua count, not an enemy type.
            Main.GetTaskManager().CheckTaskFinish(TaskType.KILL_ENEMY, new object[] { KillEnemyCountManager.xunhuaEnemyCount });
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            Main.GetSelfTeamManager().AddItem(this);

            gameObject.SetActive(true);

            ShowProgress();
        }

        public void Update()
        {
            base.Update();
            if (duration == -1f)
            {
                return;
            }

            duration -= Time.deltaTime;

            // For example, a duration of 10 drops below 0 just after 10 s; Clear then removes it
            // from the self team before the base teardown.
            if (duration < 0f)
            {
                Clear();
            }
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

        public override void Clear()
        {
            Main.GetSelfTeamManager().RemoveItem(this);

            base.Clear();
        }
    }
}
