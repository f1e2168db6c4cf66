/*
 * Flies a projectile from its owner toward one target and applies damage and buffs on arrival.
 * OnInit copies the launch data, and LoadFinish starts a MissileMoveController. After loading,
 * Update checks each frame for a lost target, a blocking character in the path, or arrival within
 * one unit of the target's bosom socket. Hit then damages the target alone, or, for area missiles,
 * every character found within the configured radius, and the missile is cleared.
 */
using UnityEngine;
using Horizon.Model;
using System.Collections.Generic;
using Valsania.Components;
using Valsania.Manager;

namespace Valsania.Entity
{
    public class MissileEntity : BaseAttackEntity
    {
        private MissileSkillEventModel _missileModel;
        private CharacterEntity _target;
        private float _duration;

        /// <summary>
        /// Clone of the owner's fight data taken at launch, with its owner set to the missile.
        /// Damage is computed from this copy.
        /// </summary>
        private FightData _fightData;

        private SocketController _socketController;

        private MissileMoveController _missileMoveController;

        public MissileEntity()
        {
        }

        /// <summary>
        /// The model must be a MissileEntityModel with a non-null target, since the target position
        /// is read here. The fields are set before base.OnInit runs.
        /// </summary>
        public override void OnInit(EntityModel bmodel)
        {
            _missileModel = ((MissileEntityModel)bmodel).missileSkillEventModel;
            owner = ((MissileEntityModel)bmodel).owner;
            _target = ((MissileEntityModel)bmodel).target;
            _duration = (_target.GetPosition () - transform.position).magnitude / _missileModel.speed;
            _fightData = owner.fightData.Clone ();
            _fightData.owner = (this);
            isMagic = owner.isMagic;
            isEnemy = owner.isEnemy;

            base.OnInit (bmodel);
        }

        public override void LoadFinish()
        {
            base.LoadFinish ();
            Throw();
        }

        public void Throw()
        {
            StartEffect ();
        }

        /// <summary>
        /// Runs after loading, because both controllers are read from the loaded object.
        /// </summary>
        public void StartEffect()
        {
            _socketController = go.GetComponent<SocketController> ();
            _missileMoveController = go.GetComponent<MissileMoveController> ();

            _missileMoveController.speed = _missileModel.speed;
            _missileMoveController.entityTarget = _target;
            _missileMoveController.StartPlay ();
        }

        /// <summary>
        /// Pauses the flight while dark; SetBright resumes it.
        /// </summary>
        public override void SetDark()
        {
            base.SetDark ();
            if (_missileMoveController != null) {
                _missileMoveController.isStop = true;
            } else {
                Debug.LogError ("_missileMoveController == null : " + name);
            }
        }

        public override void SetBright()
        {
            base.SetBright ();

            if (_missileMoveController != null) {
                _missileMoveController.isStop = false;
            }
        }

        public void Update()
        {
            base.Update ();

            if (isStop) {
                return;
            }

            // The checks run only after loading, once GetHitPosition's socket controller has been
            // fetched.
            if (IsLoadFinish) {
                if (_target == null) {
                    Clear ();
                    return;
                }

                if (IsHitOnBlock ()) {
                    Clear ();
                    return;
                }

                // The squared distance avoids a square root; a value below 1 means within one
                // unit. Example: an offset of (0.6, 0.6, 0.3) gives 0.36 + 0.36 + 0.09 = 0.81,
                // which is a hit.
                float sqrDist = (GetHitPosition() - _target.socketList [SocketID.BosomSocket].transform.position).sqrMagnitude;
                if (sqrDist < 1.0f) {
                    _missileMoveController.Finish ();
                    Hit ();
                }
            }
        }

        /// <summary>
        /// Prefers the first socket on the missile model, then the loaded object, then this
        /// transform.
        /// </summary>
        public Vector3 GetHitPosition()
        {
            if (_socketController.socketList.Count > 0) {
                return _socketController.socketList [0].transform.position;
            } else if (go != null) {
                return go.transform.position;
            } else {
                return transform.position;
            }
        }

        public void Hit()
        {
            // A target already at zero hp or below takes no damage and the missile is cleared.
            if (_target.fightData.hp <= 0) {
                Clear ();
                return;
            }

            // Area hits look up to 100 characters within the radius around the missile and hurt
            // each one returned.
            if (_missileModel.isArea) {
                BoomEffect ();
                List<CharacterEntity> enemys = Main.GetEntityManager ().GetNearestTargets ((BaseEntity)this, _missileModel.radius, 100, false);
                if (enemys == null)
                    return;
                for (int i = 0; i < enemys.Count; i++) {
                    Hurt (enemys [i]);
                }
                Clear ();
            } else {
                Hurt (_target);
                Clear ();
            }
        }

        void Hurt(CharacterEntity target)
        {
            // Buffs are rolled only when the hit dealt positive damage.
            int hurt = target.BeatenBackClient (_fightData, owner, null, _missileModel.beatenEffectInfo, _missileModel.percent);
            if (hurt <= 0)
                return;

            // Each buff rolls independently against a percentage rate. A rate of 25 succeeds when
            // the roll between 0 and 100 falls below 25.
            for (int i = 0; i < _missileModel.hitBuffIDList.Count; i++) {
                float rate = Random.Range (0, 100.0f);
                if (rate < _missileModel.hitBuffIDList [i].rate) {
                    target.AddBuff (_missileModel.hitBuffIDList [i].buffID, owner, false);
                }
            }
        }

        /// <summary>
        /// The first character on the checked side that blocks and is within one unit stops the
        /// missile and plays its block skill. isBlock blocks from any side; isBlockFront blocks
        /// only when the owner's x is less than the character's.
        /// </summary>
        bool IsHitOnBlock()
        {
            List<CharacterEntity> characters = Main.GetEntityManager ().GetTargets (!owner.isEnemy);

            for (int i = 0; i < characters.Count; i++) {
                CharacterEntity character = characters [i];

                float sqrDist = (character.GetSocketPosition (SocketID.BosomSocket) - GetHitPosition ()).sqrMagnitude;

                if (character.characterInfo.isBlock && sqrDist < 1.0f) {
                    character.PlayBlockSKill ();
                    return true;
                } else if (character.characterInfo.isBlockFront) {
                    //模型正面被防
                    if (owner.GetPosition ().x < character.GetPosition().x && sqrDist < 1.0f) {
                        character.PlayBlockSKill ();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Skipped when no boom effect is configured. Otherwise a pooled two-second effect is
        /// spawned and moved to the hit position.
        /// </summary>
        void BoomEffect()
        {
            if (!string.IsNullOrEmpty (_missileModel.boomEffect)) {
                EffectModel bmodel = EffectModelPool.GetInstance ().Pop ();
                bmodel.path = _missileModel.boomEffect;
                bmodel.play = true;
                bmodel.push = true;
                bmodel.isOnSocket = false;
                bmodel.duration = 2.0f;
                bmodel.localScale = Vector3.one;
                bmodel.localPosition = Vector3.zero;
                bmodel.localEular = Vector3.zero;
                bmodel.id = Main.GetEntityManager().CreateID ();
                EffectEntity effectEntity = Main.GetEntityManager ().OnSpawn<EffectEntity> (bmodel);
                effectEntity.transform.position = GetHitPosition ();
            }
        }
    }
}
