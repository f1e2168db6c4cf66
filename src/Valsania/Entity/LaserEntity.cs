/*
 * Instant laser attack that hits randomly chosen characters and draws an axis-aligned line through
 * them. LoadFinish picks up to targetCount living, attackable candidates, applies the hit through
 * BeatenBackClient, stops their animation and flashes them. DrawLine then builds the line vertex
 * by vertex, switching between the X and Y axes. A coroutine restarts the targets' animations
 * after pauseDuration and clears the entity.
 */
using UnityEngine;
using System.Collections.Generic;
using Valsania.Components;
using Horizon.Model;
using System.Collections;

namespace Valsania.Entity
{
    public class LaserEntityModel : EntityModel
    {
        public LaserSkillEventModel laserSkillEventModel;
        public CharacterEntity owner;
        public Transform attachingObject;
    }

    /// <summary>
    /// 激光类技能
    /// </summary>
    public class LaserEntity : BaseAttackEntity
    {
        private LaserSkillEventModel _laserModel;
        private FightData _fightData;
        private LaserController _laserController;
        private int _currentIndex;
        private LaserState _laserState;
        private CharacterEntity _target;
        private Vector3 _runningPos;
        private DirectionType _directionType;
        private bool _attacked = false;

        private List<CharacterEntity> _targetsAttacked = new List<CharacterEntity>();

        public override void OnInit(EntityModel bmodel)
        {
            _laserModel = ((LaserEntityModel)bmodel).laserSkillEventModel;
            owner = ((LaserEntityModel)bmodel).owner;
            // Hits use the FightData returned by Clone on the owner's data, with its owner field
            // set to this laser.
            _fightData = owner.fightData.Clone();
            _fightData.owner = this;
            _laserState = LaserState.Loading;
            _directionType = DirectionType.XAdd;
            isMagic = owner.isMagic;
            base.OnInit(bmodel);
        }

        public override void LoadFinish()
        {
            base.LoadFinish();
            
            _laserController = go.GetComponent<LaserController>();
            _laserController.SetPosition(0, transform.position);
            _currentIndex = 0;
            _laserState = LaserState.Wait;
            // Candidates are queried with the negation of the owner's isEnemy flag.
            List<CharacterEntity> targetList = Main.GetEntityManager().GetTargets(!owner.isEnemy);

            // The loop runs backwards so that RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = targetList.Count - 1; i >= 0; i--)
            {
                if (targetList[i].characterInfo.canBeAttack == false)
                {
                    targetList.RemoveAt(i);
                }
            }

            List<CharacterEntity> targets = new List<CharacterEntity>();

            //产生指定数量的攻击
            for (int i = 0; i < _laserModel.targetCount; i++)
            {
                if (targetList == null || targetList.Count == 0)
                    break;

                int index = UnityEngine.Random.Range(0, targetList.Count);

                CharacterEntity target = targetList[index];

                // A dead pick is dropped but still uses up one of the targetCount passes. For
                // example, targetCount 3 with one dead pick hits at most 2 targets.
                if (target.fightData.hp <= 0)
                {
                    targetList.RemoveAt(index);
                    continue;
                }

                target.StopAnimation();

                int drainToSelf = target.BeatenBackClient(_fightData, owner, null, _laserModel.beatenEffectInfo, _laserModel.hitPercent);

                target.beatenController.Bright(target.spriteRenderer);

                targets.Add(targetList[index]);

                // Removing the pick keeps the same target from being hit twice.
                targetList.RemoveAt(index);
            }

            // The line is drawn only after all hits, visiting the targets in the order they were
            // picked.
            DrawLine(targets);

            //各个target的动画延时播放
            StartCoroutine(StartTargetAnimation(_laserModel.pauseDuration, targets));
        }

        /// <summary>
        /// Waits pauseDuration seconds, restarts every hit target's animation, then clears this
        /// entity.
        /// </summary>
        private IEnumerator StartTargetAnimation(float waitTime, List<CharacterEntity> targets)
        {
            yield return new WaitForSeconds(waitTime);

            for (int i = 0; i < targets.Count; i++)
            {
                targets[i].StartAnimation();
            }

            Clear();
        }

        private void DrawLine(List<CharacterEntity> targets)
        {
            _laserController.ClearPosition();

            Vector3 startPos = GetPosition();

            _laserController.SetPosition(_currentIndex++, startPos);

            int i = 0;
            while (i < targets.Count)
            {
                Vector3 endPos = targets[i].socketList[SocketID.BosomSocket].transform.position;

                switch (_directionType)
                {
                    case DirectionType.XAdd:
                    case DirectionType.XSub:
                        // An X step moves to the target's x and z and keeps y, while a Y step
                        // moves to its y and z and keeps x. Each target therefore needs at most
                        // two vertices: from (0,0,0) to (3,2,0), starting on X, the vertices are
                        // (3,0,0) and then (3,2,0).
                        startPos = new Vector3(endPos.x, startPos.y, endPos.z);
                        break;
                    case DirectionType.YAdd:
                    case DirectionType.YSub:
                        startPos = new Vector3(startPos.x, endPos.y, endPos.z);
                        break;
                }

                _laserController.SetPosition(_currentIndex++, startPos);

                // A vertex within 0.1 units of the target counts as reaching it, and the next
                // target starts. The axis switches in both cases.
                if ((startPos - endPos).sqrMagnitude < 0.01f)
                {
                    //检测到到达目标位置
                    i++;
                    GetNextDirection(startPos, endPos);
                }
                else
                {
                    GetNextDirection(startPos, endPos);
                }
            }
        }

        //传进来的两个参数都是世界坐标系坐标
        private void GetNextDirection(Vector3 pos, Vector3 targetPos)
        {
            // Switches to the other axis and records which way the target lies along it. DrawLine
            // reads only the axis, never the sign.
            switch (_directionType)
            {
                case DirectionType.XAdd:
                case DirectionType.XSub:
                    if (pos.y < targetPos.y)
                    {
                        _directionType = DirectionType.YAdd;
                    }
                    else
                    {
                        _directionType = DirectionType.YSub;
                    }
                    break;
                case DirectionType.YAdd:
                case DirectionType.YSub:
                    if (pos.x < targetPos.x)
                    {
                        _directionType = DirectionType.XAdd;
                    }
                    else
                    {
                        _directionType = DirectionType.XSub;
                    }
                    break;
            }
        }
    }

}
