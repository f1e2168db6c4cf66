/*
 * A summoned character tied to an owner. CallEntityModel carries the owner, a table of buff
 * chances and the summoning skill's percentages. After the base load, LoadFinish sets the summon's
 * HP and several stats as percentages of the owner's, rolls each listed buff, registers the summon
 * with its side and shows its head bar. Update counts down duration and calls Dead when it runs
 * out. OnDeSpawn and Clear remove the summon from its team lists, and Dead removes it from the
 * self team's front list.
 */
using Horizon.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Valsania.Entity
{
    public class CallEntityModel : EntityModel
    {
        public CharacterEntity owner;
        public List<BuffRateInfo> buffList = new List<BuffRateInfo>();
        public CallEntitySkillEventModel skillModel;

    }

    public class CallEntity : CharacterEntity
    {
        public CharacterEntity owner;

        public float duration;

        public string dead_audio = string.Empty;

        public override void LoadFinish()
        {
            base.LoadFinish();
            // owner is read from the model only here, so it is null until loading finishes. Until
            // then CanBuffBeAdded cannot defer to it.
            owner = ((CallEntityModel)_model).owner;

            fieldOfView = 20;
            entityType = EntityType.Soldier;
            shapeData = new BaseShapeInfo();
            SetLayer("CallEntity", go);
            AddYingziEffect();
            OnSpawn();

            #region buff
            // Each stat is the owner's value × percent / 100, truncated. For example, an owner
            // maxHP of 5000 with hp_percnet 40 gives 2000 for both hp and maxHP, so the summon
            // starts at full health.
            fightData.hp = (long)(owner.fightData.maxHP * ((CallEntityModel)_model).skillModel.hp_percnet / 100f);
            fightData.maxHP = (long)(owner.fightData.maxHP * ((CallEntityModel)_model).skillModel.hp_percnet / 100f);
            fightData.fightData[1] =(int)( owner.fightData.fightData[1] * ((CallEntityModel)_model).skillModel.atk_percnet / 100f);
            fightData.fightData[4] = (int)(owner.fightData.fightData[4] * ((CallEntityModel)_model).skillModel.mag_percnet / 100f);
            fightData.fightData[7] = (int)(owner.fightData.fightData[7] * ((CallEntityModel)_model).skillModel.def_percnet / 100f);
            fightData.fightData[10] = (int)(owner.fightData.fightData[10] * ((CallEntityModel)_model).skillModel.mag_def_percnet / 100f);
            fightData.fightData[13] = (int)(owner.fightData.fightData[13] * ((CallEntityModel)_model).skillModel.crt_percnet / 100f);
            // This entry is set to a fixed 150 and is not scaled from the owner.
            fightData.fightData[16] = 150;
            fightData.refreshFightPerData();
            #endregion

            #region buff
            for (int i = 0; i < (_model as CallEntityModel).buffList.Count; i++)
            {
                BuffRateInfo b = (_model as CallEntityModel).buffList[i];
                // Integer Random.Range excludes its maximum, so per is 0–99. A rate of 30 succeeds
                // for 30 of the 100 values, a rate of 100 or more always succeeds, and a rate of 0
                // never does.
                int per = Random.Range(0, 100);
                if (per < b.rate)
                    AddBuff(b.buffID, this, false);
            }
            #endregion

            ShowProgress();
            isMagic = owner.isMagic;
            // OnSpawn, called above, has already added an own-side summon to the self team's item
            // list. Here it is also added to the front list and marked as front.
            if (!isEnemy)
            {
                Main.GetSelfTeamManager().AddFront(this);
                characterInfo.isFront = true;
            }
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            if (isEnemy)
            {
                Main.GetEnemyTeamManager().AddEnemy(this);
            }
            else
            {
                Main.GetSelfTeamManager().AddItem(this);
            }
            gameObject.SetActive(true);
            ShowProgress();
        }

        public override void OnDeSpawn()
        {
            if (isEnemy)
            {
                Main.GetEnemyTeamManager().RemoveEnemy(this);
            }
            else
            {
                Main.GetSelfTeamManager().RemoveItem(this);
                Main.GetSelfTeamManager().RemoveFront(this);
            }
            gameObject.SetActive(false);
            ShowProgress();
        }

        /// <summary>
        /// Zeroes hp so the head bar shows empty, then plays the optional death sound at the main
        /// camera. It removes the summon only from the front list.
        /// </summary>
        public override void Dead()
        {
            base.Dead();
            fightData.hp = 0;
            ShowProgress();
            if (!string.IsNullOrEmpty(dead_audio))
            {
                Main.GetAudioManager().PlayAudio(dead_audio, false, Camera.main.transform, false);
            }
            Main.GetSelfTeamManager().RemoveFront(this);

        }

        public override void Clear()
        {
            if (isEnemy)
            {
                Main.GetEnemyTeamManager().RemoveEnemy(this);
            }
            else
            {
                Main.GetSelfTeamManager().RemoveItem(this);
                Main.GetSelfTeamManager().RemoveFront(this);
            }
            fightData.hp = 0;
            base.Clear();


        }

        /// <summary>
        /// Shows no bar while progressHeight is 0. The bar's fill is hp/maxHP computed as floats,
        /// so 500 of 2000 gives 0.25.
        /// </summary>
        public override void ShowProgress()
        {
            base.ShowProgress();
            if (go != null)
            {
                if (characterInfo.progressHeight == 0)
                    return;
                Main.GetUIManager().ShowProgress(_model.id, isEnemy ?
                    EProgress3DType.PlayerEnemyHead : EProgress3DType.PlayerHead,
                    Camera.main, go, new Vector3(0, characterInfo.progressHeight, 0),
                    (float)fightData.hp / (float)fightData.maxHP, name, EHeroType.douluo01, string.Empty);
            }
        }

        /// <summary>
        /// A buff is allowed if the summon itself accepts it. Otherwise the owner's rules decide,
        /// and with no owner the buff is refused.
        /// </summary>
        public override bool CanBuffBeAdded(BaseBuffModel buffModel)
        {
            if (base.CanBuffBeAdded(buffModel))
                return true;
            if (owner != null)
                return owner.CanBuffBeAdded(buffModel);
            return false;
        }

        public void Update()
        {
            // While isStop is set the whole update is skipped, including the lifetime countdown.
            // The countdown also halts once state is DeadState.
            if (isStop)
                return;
            base.Update();

            if (state == StateType.DeadState)
                return;

            // duration is the remaining lifetime in unpaused seconds. A value of 10 lasts ten
            // seconds and then triggers Dead.
            duration -= Time.deltaTime;

            if (duration < 0)
            {
                Dead();
            }
        }
    }
}
