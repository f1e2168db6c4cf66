/*
 * One castable skill on a character. It builds the skill's animation chain and hit-event object
 * from a SkillResourceModel, checks unlock level and conditions, picks and faces a target, plays
 * the animations in sequence, and tracks cooldown. StartSkill either parks the skill as
 * SkillController's waiting tap skill or calls RealStartSkil directly. RealStartSkil orients the
 * entity, starts animation 0, registers the event object with skillController and starts the
 * cooldown. Each finished animation starts the next, and after the last one the entity returns to
 * idle and the controller is told.
 */
using System.Collections.Generic;
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;
using System;
using Valsania.Manager;
using System.Collections;

namespace Valsania.Components
{
    public class SkillObject
    {
        public SkillController skillController;
        /// <summary>
        /// Set by PlaySkillResBack and cleared by FinishSkill or ResetCD. Elapsed time is counted
        /// only while it is true.
        /// </summary>
        public bool isInCD;
        public CharacterEntity entity;
        public bool needMove;
        public bool isNormalSkill;
        public bool isBlocked;//是否沉默\嘲讽等使得技能无法释放
        /// <summary>
        /// Reset to 0 when the cooldown runs out in OnEventUpdate.
        /// </summary>
        public int cdIndex;

        private SkillResourceModel _model;
        /// <summary>
        /// Position in the animation chain; it advances in AnimationFinishCallback.
        /// </summary>
        private int _skillAnimationIndex = 0;
        private List<SkillAnimation> _skillAnimationList = new List<SkillAnimation>();
        /// <summary>
        /// Elapsed cooldown time. It is zeroed by RealStartSkil and set to the full scaled cooldown
        /// by ResetCD.
        /// </summary>
        private float _timeTemp;
        /// <summary>
        /// Reused buffer for candidate targets, to avoid allocating a list per cast.
        /// </summary>
        private List<CharacterEntity> _entitys = new List<CharacterEntity>();
        private HitEventsObject _eventObject;

        public SkillObject()
        {
        }

        /// <summary>
        /// skillController must already be assigned, because it is copied into the new
        /// HitEventsObject here.
        /// </summary>
        public void OnInit(SkillResourceModel model, CharacterEntity entity)
        {
            this.entity = entity;
            _model = model;
            _skillAnimationList.Clear();
            for (int i = 0; i < _model.animationListModel.skillAnimationModelList.Count; i++)
            {
                SkillAnimation animation = new SkillAnimation();
                animation.OnInit(_model.animationListModel.skillAnimationModelList[i], entity);
                animation.skillObject = this;
                _skillAnimationList.Add(animation);
            }
            _eventObject = new HitEventsObject();
            _eventObject.skillController = skillController;
            _eventObject.OnInit(entity, this, _model.eventListModel.skillEventContainerListModel);
            _timeTemp = _model.propertyModel.cd;
        }

        public void OnUpdate(float deltaTime)
        {            
            OnEventUpdate(deltaTime);
        }

        /// <summary>
        /// Remaining cooldown is the scaled cooldown minus elapsed time. For example, scaled cd 100
        /// with 30 elapsed returns 70, and after ResetCD it returns 0.
        /// </summary>
        public float GetCurrentCDTime()
        {
            return _model.propertyModel.cd * MyGameManager.CD_SLOW - _timeTemp; 
        }

        public void ResetCD()
        {
            _timeTemp = _model.propertyModel.cd * MyGameManager.CD_SLOW;
            isInCD = false;
        }

        public void UpdateAnimation(float deltaTime)
        {
            if (_skillAnimationIndex < _skillAnimationList.Count)
            {
                _skillAnimationList[_skillAnimationIndex].OnUpdate(deltaTime);
            }
        }

        private void OnEventUpdate(float deltaTime)
        {
            if (isInCD)
            {
                _timeTemp += deltaTime;
                // The skill finishes 10 units before the scaled cooldown ends. With a scaled cd of
                // 100, it finishes once elapsed passes 90. Skills with cd 0 are not finished here.
                if (_model.propertyModel.cd > 0 && _timeTemp > _model.propertyModel.cd * MyGameManager.CD_SLOW - 10)
                {
                    cdIndex = 0;
                    FinishSkill();
                }
            }
        }

        public SkillResourceModel GetModel()
        {
            return _model;
        }

        /// <summary>
        /// Returns false when the level is too low or a condition fails; otherwise it returns true
        /// on both paths.
        /// </summary>
        public bool StartSkill(bool needMove)
        {
            if (!IsLevelUnlock())
            {
                return false;
            }
            if (!IsConditionFull())
            {
                return false;
            }
            this.needMove = needMove;

            // A tap skill does not start here. It records itself as the waiting skill, replaces
            // any previous indicator with its tapObject spawned far off at (1000, 1000, 1000), and
            // enters the Tap stage.
            if (_model.propertyModel.needToTap == true)
            {
                SkillController.waitSkillObject = this;
                if (SkillController.effectEntity != null)
                {
                    SkillController.effectEntity.Clear();
                }
                EntityModel effectModel = new EntityModel();
                effectModel.id = Main.GetEntityManager().CreateID();
                effectModel.path = this._model.propertyModel.tapObject;
                effectModel.position = new Vector3(1000, 1000, 1000);
                SkillController.effectEntity = Main.GetEntityManager().OnSpawn<BaseStageEntity>(effectModel);
                SkillController.tapStage = TapSkillStage.Tap;
                return true;
            }
            else
            {
                // A direct start cancels this skill's own pending tap wait and resets the stored
                // tap position.
                if (SkillController.waitSkillObject == this)
                {
                    SkillController.waitSkillObject = null;
                    SkillController.waitSkillTapPosition = new Vector3(0, 0, 0);
                }
                RealStartSkil();
                return true;
            }
        }

        /// <summary>
        /// Order matters. TurnZ may first borrow the team manager's target for non-enemies, and
        /// RotateByType then uses or replaces that target. Setting _timeTemp to 0 restarts the
        /// cooldown count that PlaySkillResBack arms.
        /// </summary>
        public void RealStartSkil()
        {
            TurnZ();
            SetNeedMove();
            RotateByType();
            if (_skillAnimationList.Count > 0)
            {
                _skillAnimationIndex = 0;
                _skillAnimationList[_skillAnimationIndex].StartAnimation(AnimationFinishCallback);
                // isBlocked is cleared only when there is an animation to play.
                isBlocked = false;
            }
            if (entity.entityType == EntityType.Player)
            {
                ((PlayerEntity)entity).characterInfo.skillCanConcel = _model.propertyModel.canCancel;
            }
            _timeTemp = 0;
            skillController.AddEventObject(_eventObject);
            PlaySkillResBack();
        }

        public void PlaySkillResBack()
        {
            // Passes the scaled cooldown to the entity and turns on counting in OnEventUpdate.
            entity.RoundSkillCD(this._model.skillID, this._model.propertyModel.cd * MyGameManager.CD_SLOW);
            isInCD = true;
        }

        public void FinishSkill()
        {
            isInCD = false;
            // Removes this skill from the controller's set of running skills.
            skillController.RemoveFinishSkillObject(this);
        }

        /// <summary>
        /// Facing rules: turnToRight forces an unflipped sprite. A living target is faced at once,
        /// whatever needToTurnToTarget says. A dead target is dropped, and a new one is chosen by
        /// findTargetWay before facing.
        /// </summary>
        private void RotateByType()
        {
            if (_model.propertyModel.turnToRight == true)
            {
                entity.spriteRenderer.flipX = false;
                return;
            }
            if (entity.target != null)
            {
                if (entity.target.fightData.hp <= 0)
                {
                    entity.target = null;
                }
                else
                {
                    TurnAround();
                    return;
                }
            }
            if (_model.propertyModel.findTargetWay == Horizon.Model.FindTargetWay.nearest)
            {
                _entitys.Clear();
                List<CharacterEntity> list = Main.GetEntityManager().GetTargets(entity, entity.fieldOfView);
                for (int i = 0; i < list.Count; i++)
                {
                    _entitys.Add(list[i]);
                }
                entity.target = Main.GetEntityManager().GetNearestTarget(entity.GetPosition(), entity.fieldOfView, _entitys);
            }
            else if (_model.propertyModel.findTargetWay == Horizon.Model.FindTargetWay.minangle)
            {
                _entitys.Clear();
                List<CharacterEntity> list = Main.GetEntityManager().GetTargets(entity, entity.fieldOfView);
                for (int i = 0; i < list.Count; i++)
                {
                    _entitys.Add(list[i]);
                }
                entity.target = Main.GetEntityManager().GetMinAngleTarget(entity.GetPosition(), entity.fieldOfView, entity.go.transform.eulerAngles.y, _entitys);
            }
            else if (_model.propertyModel.findTargetWay == Horizon.Model.FindTargetWay.nearestToShuijing)
            {
                _entitys.Clear();
                // This mode ignores the field of view. It takes targets within a fixed 100 units
                // and keeps the one nearest the own team's shuijingEntity, not the caster.
                List<CharacterEntity> list = Main.GetEntityManager().GetTargets(entity, 100);
                for (int i = 0; i < list.Count; i++)
                {
                    _entitys.Add(list[i]);
                }
                entity.target = Main.GetEntityManager().GetNearestTarget(Main.GetSelfTeamManager().shuijingEntity.GetPosition(), 100, _entitys);
            }
            if (entity.target == null)
            {
                return;
            }
            // With a freshly chosen target, the caster turns only when the model asks for it.
            if (_model.propertyModel.needToTurnToTarget == false)
            {
                return;
            }
            TurnAround();
        }

        /// <summary>
        /// The sprite flips when the target's x is less than the caster's. Equal x faces right.
        /// </summary>
        private void TurnAround()
        {
            if (entity.target.GetPosition().x < entity.GetPosition().x)
            {
                entity.spriteRenderer.flipX = true;
            }
            else
            {
                entity.spriteRenderer.flipX = false;
            }
        }


        /// <summary>
        /// The level must be at least levelUnlock + 1. For example, levelUnlock 0 needs level 1.
        /// </summary>
        public bool IsLevelUnlock()
        {
            if (Main.GetGameManager().GetLevel(entity.type) < this._model.propertyModel.levelUnlock + 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every listed condition must pass, and an empty list passes. Only HasEnemyInAttackRange
        /// is checked; other condition types are skipped.
        /// </summary>
        bool IsConditionFull()
        {
            for(int i=0;i<_model.propertyModel.conditionList.Count;i++)
            {
                SkillBaseConditionModel model = _model.propertyModel.conditionList[i];
                switch(model.conditionType)
                {
                    case ConditionType.HasEnemyInAttackRange:
                        HasEnemyInAttackRange h = (HasEnemyInAttackRange)model;
                        List<CharacterEntity> list = Main.GetEntityManager().GetTargets(entity, h.attackRange);
                        if(list.Count == 0)
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Non-normal skills always move, overriding the value passed to StartSkill. For non-player
        /// normal skills, that passed value stays.
        /// </summary>
        private void SetNeedMove()
        {
            if (isNormalSkill == false)
            {
                needMove = true;
                return;
            }
            if (entity.entityType == EntityType.Player)
            {
                needMove = true;
                List<CharacterEntity> entityList = Main.GetEntityManager().GetTargets(entity, entity.fieldOfView);
                for (int i = 0; i < entityList.Count; i++)
                {
                    if (!entityList[i].IsLoadFinish || entityList[i].state == StateType.DeadState)
                    {
                        continue;
                    }
                    Vector3 endPosition = entityList[i].GetPosition();
                    Vector3 heroPosition = entity.GetPosition() + entity.go.transform.forward;
                    //只判断x,z轴范围
                    heroPosition.y = entityList[i].GetPosition().y;
                    // A player stays put if a loaded, living target lies within 1 unit in both x
                    // and z of the point one forward step ahead. For example, a hero at the origin
                    // facing +x with a target at (1.5, 0, 0.5) gives differences of 0.5 and 0.5,
                    // so needMove becomes false.
                    if (Mathf.Abs(endPosition.x - heroPosition.x) < 1 && Mathf.Abs(endPosition.z - heroPosition.z) < 1)
                    {
                        needMove = false;
                        return;
                    }
                }
            }
        }

        private void TurnZ()
        {
            // A non-enemy caster with no target borrows the team manager's target only while that
            // target has hp above 0; otherwise it does not tilt.
            if (!entity.isEnemy && entity.target == null)
            {
                if (Main.GetSelfTeamManager().target != null && Main.GetSelfTeamManager().target.fightData.hp > 0)
                {
                    entity.target = Main.GetSelfTeamManager().target;
                }
                else
                {
                    return;
                }
            }
            if (_model.propertyModel.needToTurnZ == false || entity.target == null)
            {
                return;
            }
            Vector3 direction = (entity.target.GetPosition() - entity.GetPosition()).normalized;
            // The z tilt is chosen in three bands of the angle from +x. Above the caster, 80°
            // gives -10, 30° gives -15 and 10° gives 10. Below the caster (y at or under 0), the
            // results are negated: 10, 15 and -10.
            float z = Vector3.Angle(direction, new Vector3(1, 0, 0));
            
            if (direction.y > 0)
            {
                if (z > 70)
                {
                    entity.go.transform.eulerAngles = new Vector3(entity.go.transform.eulerAngles.x, entity.go.transform.eulerAngles.y, z - 90);
                }
                else if (z > 20)
                {
                    entity.go.transform.eulerAngles = new Vector3(entity.go.transform.eulerAngles.x, entity.go.transform.eulerAngles.y, z - 45);
                }
                else
                {
                    entity.go.transform.eulerAngles = new Vector3(entity.go.transform.eulerAngles.x, entity.go.transform.eulerAngles.y, z);
                }
            }
            else
            {
                if (z > 70)
                {
                    entity.go.transform.eulerAngles = new Vector3(entity.go.transform.eulerAngles.x, entity.go.transform.eulerAngles.y, -1 * (z - 90));
                }
                else if (z > 20)
                {
                    entity.go.transform.eulerAngles = new Vector3(entity.go.transform.eulerAngles.x, entity.go.transform.eulerAngles.y, -1 * (z - 45));
                }
                else
                {
                    entity.go.transform.eulerAngles = new Vector3(entity.go.transform.eulerAngles.x, entity.go.transform.eulerAngles.y, -1 * z);
                }
            }
        }

        private void AnimationFinishCallback()
        {
            // After the last animation, backToIdle plays the idle animation one frame later;
            // otherwise only the state field is set. In both cases the entity and the controller
            // are then told the skill finished.
            _skillAnimationIndex++;
            if (_skillAnimationIndex >= _skillAnimationList.Count)
            {
                if (_model.propertyModel.backToIdle)
                {
                    entity.StartCoroutine(ToIdleCor());
                }
                else
                {
                    entity.state = StateType.IdleState;
                }
                entity.SkillFinish();
                skillController.FinishAnimation();
            }
            else
            {
                _skillAnimationList[_skillAnimationIndex].StartAnimation(AnimationFinishCallback);
            }
        }

        /// <summary>
        /// Waiting one frame lets the caller's finish handling run before the idle animation is
        /// played.
        /// </summary>
        private IEnumerator ToIdleCor()
        {
            yield return null;
            entity.PlayIdleAnimation(true);
        }
    }

}
