/*
 * Drives a pooled combat character. LoadFinish builds the per-entity controllers (state, beaten,
 * fight data, info, skills, buffs and an optional AI) and copies tuning values from a
 * CharacterResource child before destroying that component. Each frame, Update ticks state and
 * skills, and then, only while hp is positive, AI, buffs, beaten handling and straight-line
 * movement toward _destination. Damage arrives through BeatenBackClient, which subtracts the
 * calculated value from hp and calls Dead once hp reaches zero or below. Dead stops skills and AI,
 * clears buffs, may cast a death skill and resets the target of every entity in attractList. Clear
 * and OnLeaveScene zero hp and remove the entity by model id, while Revive restores full hp and
 * restarts AI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valsania.Buff;
using Valsania.Components;
using Valsania.Manager;
using DG.Tweening;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Entity
{
    public class CharacterEntity : BaseEntity
    {
        public List<CharacterEntity> targets = new List<CharacterEntity>();
        public StateController stateController;
        public SkillController skillController;
        public CharacterResource characterResource;
        public AIController aiController;
        public BuffController buffController;
        public BeatenController beatenController;
        /// <summary>
        /// Entities whose target field is set to null when this character dies; Dead empties the
        /// list afterwards.
        /// </summary>
        public List<CharacterEntity> attractList = new List<CharacterEntity>();
        public int findTargetIndex = 0;
        //动画状态
        public StateType state;

        /// <summary>
        /// 普通攻击的目标
        /// </summary>
        public CharacterEntity target;

        public bool canMoveInSkill;
        public float skillMoveSpeed;


        /// <summary>
        /// Passed to the talent manager in LoadFinish together with this entity.
        /// </summary>
        public int type;

        /// <summary>
        /// Call entities keyed by slot index; AddCallEntity overwrites a taken index instead of
        /// throwing on the duplicate key.
        /// </summary>
        public Dictionary<int, CharacterEntity> callEntityList = new Dictionary<int, CharacterEntity>();

        /// <summary>
        /// Sockets copied from CharacterResource. GetSocketPosition and GetAttackPosition check the
        /// index first, but Revive reads slot 2 and AddYingziEffect slot 0 directly, so those need
        /// at least three and one sockets respectively.
        /// </summary>
        public List<GameObject> socketList = new List<GameObject>();
        /// <summary>
        /// Marker whose position MoveToByMouse walks to; SetMoveEffectDisable hides it and drops
        /// the reference, so it must be assigned again before the next mouse move.
        /// </summary>
        public BaseStageEntity moveEffect;
        /// <summary>
        /// Filled from CharacterResource and handed to SkillController in LoadFinish; an entity
        /// without that resource starts with both lists empty.
        /// </summary>
        public List<int> normalSkillList = new List<int>();

        public List<int> skillList = new List<int>();

        public FightData fightData = new FightData();
        //角色信息
        public CharacterInfo characterInfo = new CharacterInfo();

        //新增变量
        protected Vector3 _destination;
        /// <summary>
        /// Unit vector fixed when a move starts; MoveToDestination keeps stepping along it instead
        /// of recomputing it each frame.
        /// </summary>
        protected Vector3 _direction;
        protected Action<bool> _endMoveCallback;
        protected SpriteRenderer render;
        /// <summary>
        /// Effect spawned by AddYingziEffect and parented under socket 0; Clear and OnLeaveScene
        /// clear it.
        /// </summary>
        protected EffectEntity _yingzi;
        private float _beatenBackTick = 0;

        protected bool _isXunhua; //是否是循环站立的敌人


        /// <summary>
        /// Local scale of go's first child captured in LoadFinish; Clear writes it back, returning
        /// the child to the scale it had when loading finished.
        /// </summary>
        private Vector3 _originalScale;
        /// <summary>
        /// Skill id cast by Dead; zero means no death skill.
        /// </summary>
        private int deadSkill;

        public CharacterEntity()
        {
        }

        /// <summary>
        /// The skill lists must be filled from CharacterResource before SkillController.OnInit
        /// receives them. When no resource is found, the lists stay empty and aiController stays
        /// null.
        /// </summary>
        public override void LoadFinish()
        {
            base.LoadFinish();

            // Appends the model id, e.g. "Slime" with id 7 becomes "Slime_7", so the error logs
            // that print name identify the instance.
            name = name + "_" + _model.id;

            stateController = new StateController();
            stateController.OnInit(this);

            beatenController = new BeatenController();
            beatenController.entity = this;


            fightData.OnInit(this);
            characterInfo.OnInit(this);

            // Looked up under go, the loaded model, not under this component's own GameObject.
            characterResource = go.GetComponentInChildren<CharacterResource>();
            //数据
            if (characterResource != null)
            {
                socketList.AddRange(characterResource.socketList);
                normalSkillList.AddRange(characterResource.normalSkillList);
                skillList.AddRange(characterResource.skillList);

                // Runs with the skill lists already filled but before the characterInfo fields
                // below are copied.
                Main.GetTalentManager().Deal(type, new object[] {this});

                characterInfo.progressHeight = characterResource.progressHeight;
                characterInfo.characterType = characterResource.characterType;
                //是否可以被击退
                characterInfo.canBeHitBack = characterResource.canBeHitback;
                //是否可以被攻击
                characterInfo.canBeAttack = characterResource.canBeAttack;
                //是否抵消伤害
                characterInfo.isBlock = characterResource.isBlock;
                characterInfo.isBlockFront = characterResource.isBlockFront;
                characterInfo.blockSkillId = characterResource.blockSkillId;
                characterInfo.enemyType = characterResource.enemyType;
                characterInfo.effectScale = characterResource.effectScale;
                characterInfo.missTime = characterResource.missTime;
                deadSkill = characterResource.deadSkill;

                // AI exists only when the resource names an AI file. Every aiController use in
                // this class is null-checked, so an entity without AI simply skips those steps.
                if (!string.IsNullOrEmpty(characterResource.aiFile))
                {
                    aiController = new AIController();
                    // With _isXunhua set, "Xunhua" is appended to the file name, e.g. "boss" loads
                    // "bossXunhua".
                    if (_isXunhua)
                    {
                        aiController.OnInit(this, characterResource.aiFile + "Xunhua");
                    }
                    else
                    {
                        aiController.OnInit(this, characterResource.aiFile);
                    }
                }
            }

            // All needed values have been copied above, so nothing reads the component afterwards;
            // Unity performs the destroy at the end of the current frame.
            UnityEngine.Object.Destroy(characterResource);

            skillController = new SkillController();
            skillController.OnInit(this, skillList, normalSkillList);


            buffController = new BuffController();
            buffController.entity = this;



            {
                // Requires go to have at least one child; this child's scale is the one Clear
                // restores.
                _originalScale = go.transform.GetChild(0).transform.localScale;
            }
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
        }

        public override void OnDeSpawn()
        {
            base.OnDeSpawn();

            // Hides the move marker when the entity leaves play.
            SetMoveEffectDisable();
        }

        /// <summary>
        /// If isStop or isDead is set, the whole update is skipped, including the base one. State
        /// and skill controllers still tick when hp has dropped to zero but isDead is not yet set,
        /// whereas AI, buffs, beaten handling and movement stop at that point.
        /// </summary>
        public void Update()
        {
            if (isStop)
            {
                return;
            }

            if (characterInfo.isDead)
            {
                return;
            }

            base.Update();

            if (stateController != null)
            {
                stateController.Update();
            }

            if (skillController != null)
            {
                skillController.OnUpdate(Time.deltaTime);
            }

            if (fightData.hp <= 0)
            {
                return;

            }

            if (aiController != null)
            {
                aiController.OnUpdate(Time.deltaTime);
            }

            if (buffController != null)
            {
                buffController.OnUpdate(Time.deltaTime);
            }

            if (beatenController != null)
            {
                beatenController.OnUpdate();
            }

            MoveToDestination();
        }

        /// <summary>
        /// The isDead flag is set before base.Clear, so a second or re-entrant call returns at
        /// once. Hp is zeroed and the bar refreshed before the entity manager removes the model id.
        /// </summary>
        public override void Clear()
        {

            if (characterInfo.isDead)
            {
                return;
            }
            characterInfo.isDead = true;
            base.Clear();

            if (go != null)
            {
                go.transform.GetChild(0).transform.localScale = _originalScale;
            }
            if (_yingzi != null)
            {
                _yingzi.Clear();
            }
            fightData.hp = 0;
            ShowProgress();
            Main.GetEntityManager().RemoveEntity(_model.id);
        }

        /// <summary>
        /// Has no isDead guard and does not restore the child scale, but it does hide the move
        /// marker, which Clear does not.
        /// </summary>
        public override void OnLeaveScene()
        {
            base.OnLeaveScene();

            if (_yingzi != null)
            {
                _yingzi.Clear();
            }

            SetMoveEffectDisable();
            fightData.hp = 0;
            ShowProgress();
            Main.GetEntityManager().RemoveEntity(_model.id);
        }


        /// <summary>
        /// Does nothing when no marker is set. Otherwise it hides the marker, clears isMoveToPoint
        /// and drops the reference.
        /// </summary>
        public void SetMoveEffectDisable()
        {
            if (moveEffect != null)
            {
                moveEffect.gameObject.SetActive(false);
                characterInfo.isMoveToPoint = false;
                moveEffect = null;
            }
        }

        public override void SetDark()
        {
            base.SetDark();
            // AI is stopped only while this GameObject is active; an inactive entity keeps its AI
            // state unchanged.
            if (gameObject.activeSelf)
            {
                if (aiController != null)
                {
                    aiController.StopAI();
                }
            }
        }

        public override void SetBright()
        {
            base.SetBright();
            // Mirrors SetDark: AI restarts only for an active GameObject.
            if (gameObject.activeSelf)
            {
                if (aiController != null)
                {
                    aiController.StartAI();
                }
            }
        }

        public void AddAnimation(string animationName, bool needSwitch)
        {
            stateController.AddAnimation(animationName, needSwitch);
        }

        /// <summary>
        /// Returns the socket's world position when socketId is below the list count; otherwise it
        /// logs the count, id and name and falls back to GetPosition. Expects a non-negative id.
        /// </summary>
        public Vector3 GetSocketPosition(int socketId)
        {
            if (socketList.Count > socketId)
            {
                return socketList[socketId].transform.position;
            }
            else
            {
                Debug.LogError("socketList : " + socketList.Count + "   socketId : " + socketId + "   name : " + name);
            }
            return GetPosition();
        }

        /// <summary>
        /// Marks the running skill as cancellable; MoveToByMouse reads this flag to decide whether
        /// a mouse move may interrupt the skill.
        /// </summary>
        public void SkillFinishEvent()
        {
            characterInfo.skillCanConcel = true;
        }

        /// <summary>
        /// Stops any running skill first, even if the index then proves invalid or the character is
        /// locked. With a valid index, an unlocked character and a level-unlocked skill, it hides
        /// the move marker and plays skillList[index] with needMove true, returning
        /// SkillController's result; any failed check returns false.
        /// </summary>
        public virtual bool PlaySpecialSkill(int index)
        {
            if (state == StateType.SkillState)
            {
                StopCurrentSkill();
            }
            if (skillController.skillList.Count > index)
            {
                if (characterInfo.islock)
                {
                    return false;
                }
                SetMoveEffectDisable();

                if (!skillController.IsLevelUnlock(skillController.skillList[index]))
                {
                    Debug.LogError("entity : " + name + ",技能: " + skillController.skillList[index] + " 未解锁");
                    return false;
                }
                return skillController.PlaySkill(skillController.skillList[index], true);
            }
            return false;
        }
        /// <summary>
        /// Does nothing during a skill. The int overload of Range excludes its max, so count 3
        /// yields index 0, 1 or 2, and the chosen skill plays without moving.
        /// </summary>
        public void PlaySkillRandom()
        {
            if (state == StateType.SkillState)
            {
                return;
            }
            int count = skillController.normalSkillList.Count;
            if (count > 0)
            {
                int index = UnityEngine.Random.Range(0, count);
                PlaySkill(skillController.normalSkillList[index], false);
            }
        }

        //想前面走一点点
        public void GoAhead()
        {
            // The target is exactly one unit toward negative x; its squared distance of 1 exceeds
            // MoveTo's 0.25 threshold, so the move always starts.
            MoveTo(GetPosition() + new Vector3(-1, 0, 0));
        }

        /// <summary>
        /// 设置cd
        /// </summary>
        public void RoundSkillCD(int skillID, float cd)
        {
            // Only sends the skill id and cd as the payload of the "SetArmBtnCDState"
            // notification; nothing on this entity changes.
            Main.GetNotificationManager().SendNotification("SetArmBtnCDState", new object[] { skillID, cd });
        }

        /// <summary>
        /// Starts a move only when the squared distance exceeds 0.25, i.e. the target is more than
        /// 0.5 units away. For example, from (0,0,0) to (0.4,0.3,0) the squared distance is 0.16 +
        /// 0.09 = 0.25, so nothing happens.
        /// </summary>
        public virtual void MoveTo(Vector3 position)
        {
            if ((GetPosition() - position).sqrMagnitude > 0.25f)
            {

                PlayMoveAnimation();
                _destination = position;
                _direction = (_destination - GetPosition()).normalized;
            }
        }

        /// <summary>
        /// Sets destination and direction without the distance check or the move animation, so
        /// movement only runs if something else puts the entity into MoveState.
        /// </summary>
        public void MoveToPosition(Vector3 position)
        {
            _destination = position;
            _direction = (_destination - GetPosition()).normalized;
        }

        /// <summary>
        /// The base version ignores angle and only starts the move animation.
        /// </summary>
        public virtual void MoveTowards(Vector2 angle)
        {
            PlayMoveAnimation();
        }

        /// <summary>
        /// Skipped at hp 0 or below; otherwise it also resets go's rotation to zero.
        /// </summary>
        public virtual void PlayIdleAnimation(bool needSwitch)
        {
            if (fightData.hp <= 0)
            {
                return;
            }
            stateController.AddIdle(needSwitch);
            go.transform.eulerAngles = new Vector3(0, 0, 0);
        }

        /// <summary>
        /// Queues the move state only when not already moving, so repeated MoveTo calls do not
        /// restart it.
        /// </summary>
        public virtual void PlayMoveAnimation()
        {
            if (fightData.hp <= 0)
            {
                return;
            }
            if (state != StateType.MoveState)
            {
                stateController.AddMove(true);
            }
        }

        public virtual void SkillFinish()
        {

        }

        /// <summary>
        /// A second call returns at the DeadState check. State becomes DeadState only at the end,
        /// so StopCurrentSkill still sees the previous state and deadSkill is cast first. Once
        /// dead, both AddBuff overloads refuse new buffs.
        /// </summary>
        public virtual void Dead()
        {
            if (state == StateType.DeadState)
            {
                return;
            }


            if (state == StateType.SkillState)
            {
                StopCurrentSkill();
            }

            if (aiController != null)
            {
                aiController.StopAI();
            }

            if (buffController != null)
            {
                buffController.ClearAllBuffs();
            }
            SetMoveEffectDisable();

            if (deadSkill != 0)
            {
                if (state != StateType.DeadState)
                {
                    PlaySkill(deadSkill, false);
                }
            }


            if (stateController != null)
            {
                // The death animation runs as a coroutine on this MonoBehaviour, so Unity stops it
                // if the GameObject is deactivated.
                StartCoroutine(stateController.AddDeadCor(true));
            }
            for (int i = 0; i < attractList.Count; i++)
            {
                attractList[i].target = null;
            }
            attractList.Clear();
            state = StateType.DeadState;
        }

        /// <summary>
        /// Refuses and hides the marker when the character is locked, controlled, or mid-skill
        /// without skillCanConcel; a cancellable skill is stopped first. Needs moveEffect assigned,
        /// since its position is the destination.
        /// </summary>
        public void MoveToByMouse()
        {
            if (characterInfo.islock || state == StateType.ControlState)
            {
                SetMoveEffectDisable();
                return;
            }
            if (state == StateType.SkillState)
            {
                if (!characterInfo.skillCanConcel)
                {
                    SetMoveEffectDisable();
                    return;
                }
                skillController.StopCurrentSkill();
            }

            // isMoveToPoint is cleared again by SetMoveEffectDisable when EndMove runs at the
            // destination.
            characterInfo.refreshSkillIntervelWhenMove = true;
            characterInfo.isMoveToPoint = true;
            MoveTo(moveEffect.transform.position);
        }

        public IEnumerator ReviveCor()
        {
            // WaitForSeconds uses scaled game time, so a paused or slowed time scale delays the
            // revive.
            yield return new WaitForSeconds(1.5f);
            Revive();
        }

        /// <summary>
        /// 复活
        /// </summary> 
        public void Revive()
        {
            // Resetting isDead lets Update run again. PlayIdleAnimation comes after hp is restored
            // to maxHP because it does nothing at hp 0 or below.
            characterInfo.isDead = false;
            if (aiController != null)
            {
                aiController.StartAI();
            }
            fightData.hp = fightData.maxHP;
            ShowProgress();
            OnSpawn();

            {
                // Reading .material gives this renderer its own material instance, so the white
                // colour affects only this character.
                spriteRenderer.material.color = Color.white;
            }

            PlayIdleAnimation(true);
            EffectModel effectModel = EffectModelPool.GetInstance().Pop();
            effectModel.path = "Go/state_effect/revive/revive";
            effectModel.play = true;
            effectModel.push = true;
            effectModel.isOnSocket = true;
            // Needs at least three sockets; the effect targets socket 2 and is placed half a unit
            // above it.
            effectModel.target = socketList[2].transform;
            effectModel.duration = 10;
            effectModel.id = Main.GetEntityManager().CreateID();
            EffectEntity effect = Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
            effect.transform.position = effectModel.target.position + new Vector3(0, 0.5f, 0);
        }

        public virtual void KillTarget(CharacterEntity target)
        {
            // Only non-enemy killers pass themselves to the fighting and blood-thirsty talent
            // handlers; enemies do nothing here.
            if (!isEnemy)
            {
                bool rate = Main.GetTalentManager().Deal(Valsania.Manager.TalentType.FightingTalent,
                    new object[] {this});
                Main.GetTalentManager().Deal(Valsania.Manager.TalentType.BloodThirstyTalent,
                    new object[] {this});
            }
        }
        //客户端添加buff
        public void AddBuff(int buffID, CharacterEntity attacker = null, bool isInHalo = false)
        {
            // This overload calls buffController without a null check, unlike the BaseBuff
            // overload below.
            if (state == StateType.DeadState)
            {
                return;
            }
            buffController.AddBuff(buffID, attacker, isInHalo);
        }

        public void AddBuff(BaseBuff buff)
        {
            if (state == StateType.DeadState)
            {
                return;
            }
            if (buffController != null)
            {
                buffController.AddBuff(buff);
            }
        }

        public void RemoveBuff(int buffID)
        {
            //客户端删除buff
            buffController.RemoveBuff(buffID);
        }

        /// <summary>
        /// Returns false when the model is missing or inactive, when x is beyond 8.8, or when the
        /// character is dead, at hp 0 or flagged unattackable. For example, at x 8.9 the character
        /// cannot be attacked yet.
        /// </summary>
        public virtual bool CanBeAttack()
        {
            if (go == null)
            {
                return false;
            }
            if (!go.activeSelf)
            {
                return false;
            }
            if (go.transform.position.x > 8.8f)
            {
                return false;
            }
            if (state == StateType.DeadState || fightData.hp <= 0 || !characterInfo.canBeAttack)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same checks as CanBeAttack but with an x limit of 8. At x 8.5, for instance, the
        /// character can be attacked but CanMoveTo returns false.
        /// </summary>
        public virtual bool CanMoveTo()
        {
            if (go == null)
            {
                return false;
            }
            if (!go.activeSelf)
            {
                return false;
            }
            if (go.transform.position.x > 8)
            {
                return false;
            }
            if (state == StateType.DeadState || fightData.hp <= 0 || !characterInfo.canBeAttack)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Skipped for unattackable characters. The effect gets a very long duration and is
        /// reparented under socket 0 at zero local offset, so it follows the character until Clear
        /// or OnLeaveScene clears it.
        /// </summary>
        public void AddYingziEffect()
        {
            if (!characterInfo.canBeAttack)
            {
                return;
            }

            EffectModel effectModel = EffectModelPool.GetInstance().Pop();
            effectModel.path = "Go/dianji/yingzi";
            effectModel.play = true;
            effectModel.push = true;
            effectModel.duration = 10000000;
            effectModel.isOnSocket = true;
            effectModel.id = Main.GetEntityManager().CreateID();
            effectModel.target = socketList[0].transform;
            effectModel.localPosition = Vector3.zero;
            _yingzi = Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
            _yingzi.transform.parent = socketList[0].transform;
            _yingzi.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// beatenType 0, 1 and 2 select AddBeaten, AddBeatenBack and AddBeatenDown; any other value
        /// plays no animation. beatenEffectModel must not be null. The effect spawns only with a
        /// non-empty name and a socketID below the list count, at that socket's current world
        /// position.
        /// </summary>
        protected void PlayBeatenAnimationAndEffect(int beatenType, BeatenModel beatenModel, BeatenEffectModel
            beatenEffectModel)
        {
            if (beatenType == 0 || beatenType == 1 || beatenType == 2)
            {
                if (beatenType == 0)
                {
                    stateController.AddBeaten();
                }
                else if (beatenType == 1)
                {
                    stateController.AddBeatenBack();
                }
                else if (beatenType == 2)
                {
                    stateController.AddBeatenDown();
                }
            }



            if (beatenEffectModel.effectName == null ||
                beatenEffectModel.effectName == string.Empty)
            {
                return;
            }
            if (socketList.Count > beatenEffectModel.socketID)
            {
                Vector3 effectPosition = socketList[beatenEffectModel.socketID].transform.position;
                EffectModel effectModel = EffectModelPool.GetInstance().Pop();
                effectModel.path = beatenEffectModel.effectName;
                effectModel.play = true;
                effectModel.push = true;
                effectModel.duration = 2;
                effectModel.isOnSocket = true;
                effectModel.id = Main.GetEntityManager().CreateID();
                effectModel.position = effectPosition;
                Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);

            }
        }

        /// <summary>
        /// The sprite flashes through beatenController before any check, so even immune hits flash.
        /// A positive immuneDamageIndex returns 0 with no damage and no effect. The return value is
        /// the damage dealt, which is 0 when the character is already dead.
        /// </summary>
        public virtual int BeatenBackClient(FightData attackerFightData, CharacterEntity attacker, BeatenModel
            beatenInfo,
            BeatenEffectModel beatenEffectModel, float skillCof = 1)
        {
            beatenController.Bright(spriteRenderer);



            if (characterInfo.immuneDamageIndex > 0)
            {
                return 0;
            }

            int value = 0;
            if (state != StateType.DeadState && fightData.hp > 0)
            {
                //伤害
                value =
                    attackerFightData.Calculate(this, skillCof);

                // Hp can go negative, e.g. 30 minus 45 gives -15, which is why the checks use hp
                // <= 0 rather than == 0.
                fightData.hp -= value;

                ShowProgress();

                if (fightData.hp <= 0)
                {
                    Dead();
                    // attacker must be non-null here, since KillTarget is called on it right after
                    // this entity dies.
                    attacker.KillTarget(this);
                    if (state == StateType.SkillState)
                    {
                        StopCurrentSkill();
                    }
                }
                else
                {
                    if (!isEnemy)
                    {
                        bool rate =
                            Main.GetTalentManager().Deal(Valsania.Manager.TalentType.RootTalent, new object[] {this});
                    }
                }
            }
            // The hit effect plays whether or not damage was dealt. It lasts 0.5 seconds and is
            // moved to the socket given by socketID after it spawns.
            if (beatenEffectModel != null && beatenEffectModel.effectName != string.Empty)
            {


                EffectModel effectModel = new EffectModel();
                effectModel.id = Main.GetEntityManager().CreateID();
                effectModel.path = beatenEffectModel.effectName;
                effectModel.duration = 0.5f;
                effectModel.play = true;
                effectModel.push = true;
                effectModel.isOnSocket = true;
                EffectEntity effect = Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
                effect.transform.position = socketList[beatenEffectModel.socketID].transform.position;
            }
            return value;
        }

        /// <summary>
        /// Empty here; subclasses draw the bar. Damage, Clear, OnLeaveScene and Revive call it
        /// after changing hp.
        /// </summary>
        public virtual void ShowProgress()
        {

        }


        public void ShowCritLabel(int value)
        {
            // Shows the value as green crit text one unit above go, using the main camera.
            Main.GetUIManager().Show3DLabel(ELabel3DType.critBloodLabel, Camera.main, go, new Vector3(0, 1, 0),
                value.ToString(), Color.green);
        }

        public virtual void Show3DLabel(int value)
        {
        }

        public virtual void StopCurrentSkill()
        {
            skillController.StopCurrentSkill();
        }

        /// <summary>
        /// Locked characters ignore the request. Otherwise the move marker is hidden, ending any
        /// mouse move, before SkillController plays the skill.
        /// </summary>
        public virtual void PlaySkill(int skillID, bool needMove = false)
        {
            if (characterInfo.islock)
            {
                return;
            }
            SetMoveEffectDisable();
            skillController.PlaySkill(skillID, needMove);
        }

        /// <summary>
        /// Defers the play by one frame and skips the lock check and marker handling that PlaySkill
        /// performs.
        /// </summary>
        IEnumerator PlaySkillCor(int skillID, bool needMove)
        {
            yield return null;
            skillController.PlaySkill(skillID, needMove);
        }

        /// <summary>
        /// Plays the block skill only when one is configured (non-zero id) and no skill is running.
        /// </summary>
        public void PlayBlockSKill()
        {
            if (characterInfo.blockSkillId != 0)
            {
                if (state != StateType.SkillState)
                {
                    PlaySkill(characterInfo.blockSkillId, false);
                }
            }
        }

        public override Vector3 GetAttackPosition()
        {
            // Prefers the bosom socket's world position when the list is long enough; otherwise
            // falls back to the base attack position.
            if (socketList.Count > SocketID.BosomSocket)
            {
                return socketList[SocketID.BosomSocket].transform.position;
            }
            return base.GetAttackPosition();
        }


        public void AddCallEntity(int index, CallEntity callEntity)
        {
            // Replaces the entry for an index that is already taken, so each index always holds
            // the most recent call entity.
            if (callEntityList.ContainsKey(index))
            {
                callEntityList[index] = callEntity;
            }
            else
            {
                callEntityList.Add(index, callEntity);
            }
        }

        public virtual bool CanBuffBeAdded(BaseBuffModel buffModel)
        {
            // The base rule accepts only buffs targeting All; subclasses can widen it.
            if (buffModel.buffTargetType == BuffTargetType.All)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs only in MoveState, and the sprite flips when the destination lies at lower x. The
        /// move ends within 0.5 units; otherwise the entity lerps toward a point one unit ahead
        /// along _direction by deltaTime times speed. For example, speed 5 at 0.02 s gives t 0.1,
        /// so it moves 0.1 units that frame.
        /// </summary>
        protected void MoveToDestination()
        {
            if (state != StateType.MoveState)
            {
                return;
            }

            if (GetPosition().x > _destination.x)
            {
                spriteRenderer.flipX = true;
            }
            else
            {
                spriteRenderer.flipX = false;
            }

            if ((GetPosition() - _destination).sqrMagnitude < 0.25f)
            {
                EndMove(true);
            }
            else
            {
                Vector3 dir = _direction + GetPosition();
                go.transform.position = Vector3.Lerp(go.transform.position, dir,
                    Time.deltaTime * fightData.speed);
            }

        }
        /// <summary>
        /// 角色停止移动时，参数代表停止移动成功
        /// </summary>
        /// <param name="success"></param>
        protected virtual void EndMove(bool success)
        {
            if (state == StateType.MoveState)
            {
                PlayIdleAnimation(true);
            }
            SetMoveEffectDisable();
        }

        /// <summary>
        /// A one-frame deferred variant that only switches to idle, without hiding the move marker.
        /// </summary>
        IEnumerator EndMoveCor(bool success)
        {
            yield return 0;
            if (state == StateType.MoveState)
            {
                PlayIdleAnimation(true);

            }
        }
    }
}
