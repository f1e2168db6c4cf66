/*
 * Runs an area attack that moves through a chain of movement steps and damages the characters
 * caught in its shape. OnInit sets up the entity. One frame after loading, it builds one
 * AOEMoveControllerItem per move info, may show an alert effect, and starts moving either at once
 * or after delayTime. Each Update runs the shape search chosen by areaShapeInfo, which reports
 * targets to Beat, and then advances the active controller. A controller whose time runs out calls
 * ToNext, and the entity clears itself after the last step or, for flagged line steps, when Beat
 * is handed targets. _hitTargetList is shared by Update, Beat and StartMove to stop repeat hits
 * between clears.
 */
using System.Collections;
using System.Collections.Generic;
using Valsania.Components;
using UnityEngine;
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Entity
{
    /// <summary>
    /// IsLoadFinish gates Update, and it is held false while the entity waits hidden through its
    /// start delay.
    /// </summary>
    public class AOEEntity : BaseAttackEntity
    {
        private AOESkillEventModel _eventModel;
        /// <summary>
        /// Holds one controller per entry of moveInfoList, in the same order; only the one at
        /// _moveInfoIndex is updated.
        /// </summary>
        private List<AOEMoveControllerItem> _AOEMoveControllerList = new List<AOEMoveControllerItem>();
        /// <summary>
        /// Index of the active controller; it can pass the end of the list, so each reader checks
        /// it against the count first.
        /// </summary>
        private int _moveInfoIndex;
        /// <summary>
        /// Seconds gathered since the last repeated search, used only when hitCount is above 1.
        /// </summary>
        private float _intervalTime;
        private CharacterEntity _target;
        private FightData _fightData;
        
        /// <summary>
        /// Maps each shape type to the base search method for it; a shape type with no entry makes
        /// the lookup throw.
        /// </summary>
        private Dictionary<ShapeType, System.Action<BaseShapeInfo,HitAmountsInfo>> _findHandlerDic = new Dictionary<ShapeType, System.Action<BaseShapeInfo,HitAmountsInfo>>();

        /// <summary>
        /// Targets damaged since the last clear; Beat skips them, so a target takes at most one hit
        /// between clears.
        /// </summary>
        private List<CharacterEntity> _hitTargetList = new List<CharacterEntity>();
        public AOEEntity()
        {
            
        }
        
        /// <summary>
        /// Reads the model as an AOEEntityModel, copies the owner's flags and view, and registers
        /// the shape handlers before base.OnInit runs. Dictionary.Add throws on a repeated key, so
        /// this runs only once per instance.
        /// </summary>
        public override void OnInit(EntityModel bmodel)
        {
            _eventModel = (bmodel as AOEEntityModel).aoeSkillEventModel;
            attachingObject = (bmodel as AOEEntityModel).attachingObject;
            skillObject = (bmodel as AOEEntityModel).skillObject;
            if (attachingObject == null)
            {
                Debug.LogError("attachingObjectattachingObjectattachingObjectattachingObject == null");
            }
            
            owner = (bmodel as AOEEntityModel).owner;
            _target = (bmodel as AOEEntityModel).target;

            _findHandlerDic.Add(ShapeType.round,FindTargetInRound );
            _findHandlerDic.Add(ShapeType.half_halfRectangle,FindTargetInHalfHalfRectangle );
            _findHandlerDic.Add(ShapeType.sector,FindTargetInSector );
            _findHandlerDic.Add(ShapeType.halfRectangle,FindTargetInHalfRectangle );
            _findHandlerDic.Add(ShapeType.rectangle,FindTargetInRectangle );

            isMagic = owner.isMagic;
            isEnemy = owner.isEnemy;
            // Beat passes this clone to the targets, with this entity set as its owner.
            _fightData = owner.fightData.Clone();
            _fightData.owner = this;

            fieldOfView = owner.fieldOfView;
            _hitTargetList.Clear();
            base.OnInit(bmodel);
        }

        public override void LoadFinish()
        {
            base.LoadFinish();
            // The rest of the setup waits for the next frame in a coroutine instead of running
            // here.
            StartCoroutine(NextFrame());
        }

        /// <summary>
        /// After one frame, resets the local transform, builds the move controllers, spawns the
        /// optional alert and starts moving, either now or after delayTime.
        /// </summary>
        IEnumerator NextFrame()
        {
            yield return 0;
            go.transform.localPosition = Vector3.zero;
            go.transform.eulerAngles = Vector3.zero;
            name = "AOEEntity_" + name;
            for (int i = 0; i < _eventModel.moveInfoList.Count; i++)
            {
                AOEMoveControllerItem item = new AOEMoveControllerItem();
                item.target = _target;
                // The controller's OnInit only stores the move info and its handlers; aoeObject is
                // first read later, in StartMove and Update.
                item.OnInit(_eventModel.moveInfoList[i]);
                item.aoeObject = this;
                _AOEMoveControllerList.Add(item);
            }

            // The alert effect is placed at the entity's current world position and lasts
            // effectDelayTime.
            if (_eventModel.alertArea != string.Empty)
            {
                EffectModel effectModel = EffectModelPool.GetInstance().Pop();
                effectModel.path = _eventModel.alertArea;
                effectModel.play = true;
                effectModel.push = true;
                effectModel.isOnSocket = true;
                effectModel.duration = _eventModel.effectDelayTime;
                effectModel.position = go.transform.position;
                effectModel.id = Main.GetEntityManager().CreateID();
                Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
            }

            if (_eventModel.delayTime == 0)
            {
                StartMove();
            }
            else
            {
                // With a delay, the object is hidden and IsLoadFinish is cleared, so Update
                // neither searches nor moves until StartMoveCor calls StartMove.
                go.SetActive(false);
                IsLoadFinish = false;
                StartCoroutine(StartMoveCor());
            }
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

            // Above 1, the search repeats each time more than hitInterval seconds have gathered,
            // and the hit list is cleared after it so the same targets can be hit again in the
            // next interval. For example, with hitInterval 0.5 the search fires on the first frame
            // past 0.5 seconds, and the counter restarts at 0.
            if (_eventModel.hitInfo.hitCount > 1)
            {
                _intervalTime += Time.deltaTime;
                if (_intervalTime > _eventModel.hitInfo.hitInterval)
                {
                    _intervalTime = 0;
                    _findHandlerDic[_eventModel.areaShapeInfo.aoeShapeType](_eventModel.areaShapeInfo, _eventModel.hitAmountsInfo );
                    _hitTargetList.Clear();
                }
            }
            else if(_eventModel.hitInfo.hitCount == 1)
            {
                
                // With exactly one hit, the search runs every frame but the hit list is not
                // cleared here, so each target is damaged once while the list holds it. A hitCount
                // of 0 does no search in Update; its single search runs in StartMove.
                _findHandlerDic[_eventModel.areaShapeInfo.aoeShapeType](_eventModel.areaShapeInfo, _eventModel.hitAmountsInfo );

            }

            // Only the active controller moves; once ToNext has taken the index past the last one,
            // nothing more is moved.
            if ( _AOEMoveControllerList.Count!=0&& _AOEMoveControllerList.Count > _moveInfoIndex)
            {
                _AOEMoveControllerList[_moveInfoIndex].Update(Time.deltaTime);
            }
        }

        /// <summary>
        /// Called by a controller when its time is up. It starts the next step, or clears the
        /// entity when the index reaches the count exactly, so a later call past the end does
        /// nothing.
        /// </summary>
        public void ToNext()
        {
            _moveInfoIndex++;
            if (_AOEMoveControllerList.Count <= _moveInfoIndex)
            {
                if (_moveInfoIndex == _AOEMoveControllerList.Count)
                {
                    Clear();
                }

                return;
            }
            _AOEMoveControllerList[_moveInfoIndex].StartMove();
        }

        /// <summary>
        /// Damages the reported targets, sums their damage for life drain, rolls hit buffs, and may
        /// end the entity if the current line step finishes on attack.
        /// </summary>
        public override void Beat(List<CharacterEntity> targets)
        {
            base.Beat(targets);

            if (targets.Count == 0)
            {
                return;
            }
            
            int selfHurt=0;
            
            for (int i = 0; i < targets.Count; i++)
            {
                // An already hit target is skipped; later targets in the list are still checked.
                if (_hitTargetList.Contains(targets[i]))
                {
                    continue;
                }
                var target = targets[i];
                if (!target.CanBeAttack())
                {
                    continue;
                }
                
                if (IsHitOnBlock(target))
                {
                    continue;
                }
                
                // BeatenBackClient returns the damage dealt; only a positive amount records the
                // target, so a target that took no damage is tried again on the next search.
                var hurt=target.BeatenBackClient(_fightData,owner,_eventModel.beatenInfo,_eventModel.beatenEffectInfo,_eventModel.hitInfo.percent);
                
                if (hurt > 0)
                {
                    selfHurt += hurt;
                    for (int j = 0; j < _eventModel.hitBuffIDList.Count; j++)
                    {
                        // Each buff rolls separately: a value from 0 to 100 below rate adds it, so
                        // a rate of 30 lands about 30 times in 100.
                        float random = Random.Range(0f,100f);
                        if (random < _eventModel.hitBuffIDList[j].rate)
                        {
                            target.AddBuff(_eventModel.hitBuffIDList[j].buffID,owner,false);    
                        }
                    }

                    _hitTargetList.Add(target);
                }
               
             
            }
            
            // Life drain adds selfHurt scaled by drinkBloodPercent, cast to long, to the owner's
            // hp and caps the result at maxHP.
            if (selfHurt > 0 && _eventModel.hitInfo.drinkBloodPercent > 0)
            {
                owner.fightData.hp += (long) (selfHurt * _eventModel.hitInfo.drinkBloodPercent);
                if (owner.fightData.hp > owner.fightData.maxHP)
                {
                    owner.fightData.hp = owner.fightData.maxHP;
                }
                owner.ShowProgress();
                // The drain effect starts at the second socket of the first listed target, whether
                // or not that target was hit, and flies to the owner as a missile at speed 6.
                if (!string.IsNullOrEmpty(_eventModel.hitInfo.drinkBloodEffect))
                {
                    EffectModel effectModel = EffectModelPool.GetInstance().Pop();
                    effectModel.path=_eventModel.hitInfo.drinkBloodEffect;
                    effectModel.play=true;
                    effectModel.push=true;
                    effectModel.isOnSocket=false;
                    effectModel.duration=10f;
                    effectModel.loadFinishCallback = (obj) =>
                    {
                        GameObject go = (GameObject)obj;
                        go.transform.position = targets[0].socketList[1].transform.position;
                        var controller = go.GetComponent<MissileMoveController>();
                        controller.speed = 6;
                        controller.needToCal = true;
                        controller.entityTarget = owner;
                        controller.StartPlay();
                    };
                    effectModel.id=Main.GetEntityManager().CreateID();
                    var effect= Main.GetEntityManager().OnSpawn<BaseStageEntity>(effectModel);
                    effect.transform.position = targets[0].socketList[1].transform.position;
                }
               
            }
            

            // After ToNext the index may be past the last controller, so it is checked before the
            // list is read.
            if (_moveInfoIndex >= _AOEMoveControllerList.Count)
            {
                return;
            }
            // A line step flagged to finish on attack ends the entity after any Beat call with a
            // non-empty list, whether or not damage was dealt.
            if (_AOEMoveControllerList[_moveInfoIndex].IsFinishWhenAttack())
            {
                Clear();
            }
        }
        


        /// <summary>
        /// Waits delayTime seconds and then starts moving; the entity stays hidden until then.
        /// </summary>
        IEnumerator StartMoveCor()
        {
            yield return new WaitForSeconds(_eventModel.delayTime);
            StartMove();
        }

        /// <summary>
        /// Shows the object, lets Update run again and starts the first controller; an empty
        /// controller list is only logged. With hitCount 0, this is the only place the area is
        /// searched.
        /// </summary>
        public void StartMove()
        {
            go.SetActive(true);
            IsLoadFinish = true;
            _moveInfoIndex = 0;
            if (_AOEMoveControllerList.Count > _moveInfoIndex)
            {
                _AOEMoveControllerList[_moveInfoIndex].StartMove();    
            }
            else
            {
                Debug.LogError("移动信息出错  _moveInfoIndex: "+_moveInfoIndex + "   list : "+ _AOEMoveControllerList.Count+ "  skillid : "+skillObject.GetModel().skillID);
            }

            if (_eventModel.hitInfo.hitCount == 0)
            {
                _findHandlerDic[_eventModel.areaShapeInfo.aoeShapeType](_eventModel.areaShapeInfo, _eventModel.hitAmountsInfo );
            }
            // The list is emptied after the start search, so the per-frame searches in Update
            // begin with no recorded hits.
            _hitTargetList.Clear();
        }

        /// <summary>
        /// Returns true and plays the target's block skill when the target blocks. isBlock blocks
        /// from any side, and isBlockFront blocks only when the owner's x is less than the
        /// target's. For example, an owner at x 2 and a front-blocking target at x 5 is blocked,
        /// but a target at x 1 is hit. Blocked targets are not recorded, so they are checked again
        /// on each search.
        /// </summary>
        bool IsHitOnBlock(CharacterEntity target)
        {
            if (target.characterInfo.isBlock)
            {
                target.PlayBlockSKill();
                return true;
            }

            if (target.characterInfo.isBlockFront)
            {
                if (owner.GetPosition().x < target.GetPosition().x)
                {
                    target.PlayBlockSKill();
                    return true;
                }
            }
            return false;
        }
    }
    
    
    /// <summary>
    /// Drives one movement step of an AOEEntity. StartMove sets its direction, and Update applies
    /// the move each frame and calls ToNext once the step's time is exceeded.
    /// </summary>
    public class AOEMoveControllerItem
    {
        public AOEEntity aoeObject;
        public CharacterEntity target;
        private BaseMoveInfo _moveInfo;
    
        /// <summary>
        /// Movement handlers keyed by move type; Update throws for a type with no entry.
        /// </summary>
        private Dictionary<MoveType, System.Action<float>> _moveDic = new Dictionary<MoveType, System.Action<float>>();
        /// <summary>
        /// Seconds spent in this step; it only grows, since each item serves one step.
        /// </summary>
        private float _time;
        /// <summary>
        /// Unit direction chosen in StartMove and applied by LineMove.
        /// </summary>
        private Vector3 direction;

        public AOEMoveControllerItem()
        {
        }
        

        /// <summary>
        /// Stores the move info and registers the handlers. Add throws on a repeated key, so this
        /// runs only once per item.
        /// </summary>
        public void OnInit( BaseMoveInfo moveInfo)
        {
            _moveInfo = moveInfo;
            _moveDic.Add(MoveType.still,StillMove);
            _moveDic.Add(MoveType.line,LineMove);
            _moveDic.Add(MoveType.size,SizeMove);
            _moveDic.Add(MoveType.rotate,RotateMove);

        }

        /// <summary>
        /// For example, with time 1.0 and 0.02-second frames, ToNext runs on the frame where _time
        /// first passes 1.0, after that frame's move.
        /// </summary>
        public void Update(float deltaTime)
        {
            _time += deltaTime;
            _moveDic[_moveInfo.moveType](deltaTime);
            if (_time > _moveInfo.time)
            {
                aoeObject.ToNext();
            }
        }

        /// <summary>
        /// Only line moves choose a direction; other move types keep the default.
        /// </summary>
        public void StartMove()
        {
            if (_moveInfo.moveType == MoveType.line)
            {
                LineMoveInfo info = (LineMoveInfo) _moveInfo;
                if (info.moveTowardsType == MoveTowardsType.forward)
                {
                    var forward = aoeObject.owner.GetForward();
                    // Rotates the owner's forward by angle degrees about the z axis; for example,
                    // forward (1,0,0) with angle 90 becomes (0,1,0).
                    direction = Quaternion.Euler( new Vector3(0,0,info.angle)) * forward;
                    aoeObject.go.transform.forward = direction;
                }
                else if (info.moveTowardsType == MoveTowardsType.nearest )
                {
                    // A non-enemy owner first aims at the team target, if there is one with hp
                    // above 0, and skips the search below.
                    if (!aoeObject.owner.isEnemy)
                    {
                        var target = Main.GetSelfTeamManager().target;
                        if (target != null && target.fightData.hp >0)
                        {
                            direction = (target.socketList[SocketID.BosomSocket].transform.position - aoeObject.GetPosition()).normalized;
                            aoeObject.go.transform.forward = direction;
                            return;
                        }
                    }
                    // Asks for index+1 targets and takes the one at index when exactly that many
                    // come back, otherwise the first. For example, index 2 asks for 3 and uses the
                    // third, but with only 2 found it uses the first. With none, the direction
                    // falls back to the attaching object's forward.
                    var targets = Main.GetEntityManager().GetNearestTargets(aoeObject.owner,20, info.index+1, false);
                    CharacterEntity target1 = null;
                    if (targets != null)
                    {
                        if (targets.Count == info.index + 1 )
                        {
                            target1 = targets[info.index];
                        }
                        else if (targets.Count > 0)
                        {
                            target1 = targets[0];
                        }
                        else
                        {
                            target1 = null;
                        }
                    }
                    
                    if (target1 == null)
                    {
                        direction = aoeObject.attachingObject.forward;
                        aoeObject.go.transform.forward = direction;

                    }
                    else
                    {
                        direction =  (target1.socketList[SocketID.BosomSocket].transform.position - aoeObject.GetPosition()).normalized;
                        aoeObject.go.transform.forward = direction;
                    }
                }
                else if (info.moveTowardsType == MoveTowardsType.random)
                {
                    if (!aoeObject.owner.isEnemy)
                    {
                        var target = Main.GetSelfTeamManager().target;
                        if (target != null && target.fightData.hp >0)
                        {
                            direction = (target.socketList[SocketID.BosomSocket].transform.position - aoeObject.GetPosition()).normalized;
                            aoeObject.go.transform.forward = direction;
                            return;
                        }
                    }
                    // Makes the same choice as the nearest branch, but from a random pick of
                    // targets.
                    var targets = Main.GetEntityManager().GetRandomTargets(aoeObject.owner,20,info.index+1);
                    CharacterEntity target1 = null;
                    if (targets != null)
                    {
                        if (targets.Count == info.index + 1 )
                        {
                            target1 = targets[info.index];
                        }
                        else if (targets.Count > 0)
                        {
                            target1 = targets[0];
                        }
                        else
                        {
                            target1 = null;
                        }
                    }
                    
                    if (target1 == null)
                    {
                        direction = aoeObject.attachingObject.forward;
                        aoeObject.go.transform.forward = direction;

                    }
                    else
                    {
                        direction =  (target1.socketList[SocketID.BosomSocket].transform.position - aoeObject.GetPosition()).normalized;
                        aoeObject.go.transform.forward = direction;
                    }
                }
                else
                {
                    // Any other towards type aims at the bosom socket of the owner's own target,
                    // or uses the attaching object's forward when there is no target.
                    var target = aoeObject.owner.target;
                    if (target == null)
                    {
                        direction = aoeObject.attachingObject.forward;
                        aoeObject.go.transform.forward = direction;	
                    }
                    else
                    {
                        direction = (target.socketList[SocketID.BosomSocket].transform.position - aoeObject.GetPosition()).normalized;
                        aoeObject.go.transform.forward = direction;	
                    }
                }
               
            }
        }

        /// <summary>
        /// Only line steps can end the entity on attack, through their isFinishWhenAttack flag.
        /// </summary>
        public bool IsFinishWhenAttack()
        {
            if (_moveInfo.moveType == MoveType.line)
            {
                LineMoveInfo info = (LineMoveInfo)_moveInfo;
                return info.isFinishWhenAttack;
            }
            return false;
        }

        void StillMove(float deltaTime)
        {
            
        }

        /// <summary>
        /// Moves the entity by direction times speed each frame; for example, speed 5 over a
        /// 0.02-second frame moves it 0.1 units.
        /// </summary>
        void LineMove(float deltaTime)
        {
            LineMoveInfo info = (LineMoveInfo) _moveInfo;
            aoeObject.transform.position += direction * info.speed * deltaTime;
        }

        void SizeMove(float deltaTime)
        {
            SizeInfo info = (SizeInfo) _moveInfo;
        }

        void RotateMove(float deltaTime)
        {
            RotateMoveInfo info = (RotateMoveInfo) _moveInfo;
        }
    }
}
