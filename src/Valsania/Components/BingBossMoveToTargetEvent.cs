/*
 * Either teleports the owner to a set position or runs Deal on the Main instance. Deal hides the
 * owner while a warning effect chases a player-side character, then brings the owner back where
 * the effect stopped. Along the way it freezes AI, animation and targetability and shrinks the
 * owner to zero scale. For yujingDuration seconds it then steers the effect toward whichever
 * target GetTarget holds in _currentTarget. Afterward it restores each saved setting, moves the
 * owner onto the effect and clears it.
 */
using Horizon.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Components
{
    public class BingBossMoveToTargetEvent : BaseSAEvent
    {
        private EffectEntity _effectEntity;
        private CharacterEntity _currentTarget;
        public BingBossMoveToTargetEvent()
        {
            skillEventType = SkillEventType.BingBossMoveToTarget;
        }

        public override void OnEventStart()
        {
            base.OnEventStart();
            BingBossMoveToTargetModel model = this.model as BingBossMoveToTargetModel;
            if (model.isMoveToPosition)
            {
                _entity.go.transform.position = model.position;
            }
            else
            {
                Main.GetInstance().StartCoroutine(Deal());
            }
        }

        IEnumerator Deal()
        {
            BingBossMoveToTargetModel model = this.model as BingBossMoveToTargetModel;
            // A duration of exactly zero skips the whole sequence and leaves the owner untouched.
            if (model.yujingDuration == 0)
            {
                yield break;
            }
            _entity.aiController.StopAI();
            _entity.enabled = false;
            float animationSpeed = _entity.stateController.GetSpeed();
            _entity.stateController.SetSpeed(0);
            _entity.characterInfo.canBeAttack = false;
            // Scale and animation speed are saved first so they can be restored after the loop.
            Vector3 scale = _entity.go.transform.localScale;
            _entity.go.transform.localScale = new Vector3(0, 0, 0);
            CreateEffectEntity(model.yujingPerfab);
            float tick = 0;
            while (tick < model.yujingDuration)
            {
                GetTarget();
                // Frames without a target or a live effect do not add to tick, so the sequence
                // waits instead of ending early.
                if (_currentTarget == null || _effectEntity == null || _effectEntity.go == null)
                {
                    yield return null;
                }
                else
                {
                    tick += UnityEngine.Time.deltaTime;
                    // (100,100,100) is the position CreateEffectEntity gives a new effect; on the
                    // first tracked frame the effect jumps straight onto the target.
                    if (_effectEntity.transform.position == new Vector3(100, 100, 100))
                    {
                        _effectEntity.transform.position = _currentTarget.GetPosition();
                    }
                    Vector3 dir = _currentTarget.GetPosition() - _effectEntity.transform.position;
                    // Within about 0.55 units (squared distance under 0.3), the effect holds still
                    // for that frame.
                    if (dir.sqrMagnitude < 0.3f)
                    {
                        yield return null;
                    }
                    else
                    {
                        // The effect lerps toward a point one unit ahead by deltaTime * moveSpeed;
                        // for example, moveSpeed 5 at 0.02 s per frame moves 0.1 units per frame.
                        Vector3 endPosition = _effectEntity.transform.position + dir.normalized * 1f;
                        _effectEntity.transform.position = Vector3.Lerp(_effectEntity.transform.position, endPosition, Time.deltaTime * model.moveSpeed);
                        yield return null;
                    }
                }
            }
            _entity.enabled = true;
            _entity.characterInfo.canBeAttack = true;
            _entity.go.transform.localScale = scale;
            _entity.stateController.SetSpeed(animationSpeed);
            _entity.aiController.StartAI();
            // The owner reappears at the effect's last position before the effect is cleared.
            _entity.go.transform.position = _effectEntity.GetPosition();
            _effectEntity.Clear();
            _effectEntity = null;
        }

        void GetTarget()
        {
            // A target that is still alive is kept; a new random one is picked only once it dies.
            if (_currentTarget != null && _currentTarget.state != StateType.DeadState && _currentTarget.fightData.hp > 0)
            {
                return;
            }
            // Front-row members are preferred, then back-row members, then shuijingEntity when
            // both rows are empty.
            List<CharacterEntity> characterList = Main.GetSelfTeamManager().frontList;
            if (characterList.Count > 0)
            {
                int rand = UnityEngine.Random.Range(0, characterList.Count);
                _currentTarget = characterList[rand];
            }
            else
            {
                characterList = Main.GetSelfTeamManager().backList;
                if (characterList.Count > 0)
                {
                    int rand = UnityEngine.Random.Range(0, characterList.Count);
                    _currentTarget = characterList[rand];
                }
                else
                {
                    _currentTarget = Main.GetSelfTeamManager().shuijingEntity;
                }
            }
        }

        void CreateEffectEntity(string perfab)
        {
            EffectModel emodel = EffectModelPool.GetInstance().Pop();
            emodel.path = perfab;
            emodel.play = true;
            emodel.push = true;
            emodel.duration = 10000000;
            emodel.isOnSocket = true;
            emodel.id = Main.GetEntityManager().CreateID();
            emodel.localPosition = Vector3.zero;
            _effectEntity = Main.GetEntityManager().OnSpawn<EffectEntity>(emodel);
            // The effect starts at the marker position that Deal checks before its first
            // placement.
            _effectEntity.transform.position = new Vector3(100, 100, 100);
        }
    }
}
