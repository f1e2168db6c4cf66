/*
 * Base for attack entities that find characters inside an area and hit them. The caller picks a
 * FindTargetIn* method to match the attack's own shape. That method takes candidates from the
 * entity manager and drops those that are inactive, unattackable or have no shape data. It tests
 * each remaining candidate's shape against the attack area through AreaCheck and hands the hits to
 * SelectTargets. SelectTargets narrows them by the hit-count rule and passes the final list to
 * Beat, an empty virtual hook where subclasses apply damage. Loading shows the spawned object, and
 * clearing hides it before BaseStageEntity returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using Valsania.Components;
using Horizon.Model;
using Valsania.Manager;
namespace Valsania.Entity
{
    // 攻击类实体基类
    public class BaseAttackEntity : BaseStageEntity
    {
        // 释放攻击的角色
        public CharacterEntity owner;
        // 攻击挂点
        public Transform attachingObject;

        public SkillController skillController;

        public SkillObject skillObject;


        /// <summary>
        /// The base step parents, positions and activates go from the model, and StartEffect runs
        /// after it. StartEffect is virtual, so an override in a subclass runs here instead of the
        /// version below.
        /// </summary>
        public override void LoadFinish()
        {
            base.LoadFinish();
            StartEffect();
        }

        /// <summary>
        /// Copies go's name onto this entity. The name line dereferences go outside the null check,
        /// so go must exist by the time this runs.
        /// </summary>
        public virtual void StartEffect()
        {
            if (go != null)
                go.SetActive(true);
            name = go.name;
        }

        /// <summary>
        /// Hides go first so that the object base.Clear pushes back into PoolMgr enters the pool
        /// inactive. base.Clear also removes the entity from the entity manager.
        /// </summary>
        public override void Clear()
        {
            if (go != null)
            {
                go.SetActive(false);
            }
            base.Clear();
        }

        public override void OnLeaveScene()
        {
            base.OnLeaveScene();
            if (go != null)
            {
                go.SetActive(false);
            }
        }

        #region 查找目标
        /// <summary>
        /// 圆范围
        /// </summary>
        /// <param name="shapeInfo"></param>
        /// <param name="hitAmountsInfo"></param>
        public void FindTargetInRound(BaseShapeInfo shapeInfo, HitAmountsInfo hitAmountsInfo)
        {
            // Each hit becomes a TargetItem so that the overlap distance from AreaCheck travels
            // with the target into SelectTargets.
            List<TargetItem> targetItems = new List<TargetItem>();
            // Candidates come from the entity manager, queried with this entity and its
            // fieldOfView. The returned list is only read in this method, never changed.
            List<CharacterEntity> targets = Main.GetEntityManager().GetTargets(this, fieldOfView);
            for (int i = 0; i < targets.Count; i++)
            {

                CharacterEntity target = targets[i];

                // Hidden or unattackable targets are skipped before any geometry work is done for
                // them.
                if (!target.gameObject.activeSelf)
                    continue;

                if (!target.CanBeAttack())
                    continue;

                // The cast depends only on shapeInfo, yet it sits inside the loop. A shapeInfo
                // that is not a RoundShape throws InvalidCastException at the first candidate that
                // gets this far. An empty candidate list never casts at all.
                RoundShape roundShape = (RoundShape)shapeInfo;

                BaseShapeInfo targetShapeInfo = target.shapeData;

                // The test point is the target's BosomSocket position, not the root of its
                // transform.
                Vector3 targetPos = target.GetSocketPosition(SocketID.BosomSocket);

                // Targets without shape data are skipped. A target whose shape type is none of
                // position, round or half_halfRectangle falls through every branch below and is
                // never added.
                if (targetShapeInfo == null)
                {
                    continue;
                }

                //点类型
                if (targetShapeInfo.aoeShapeType == ShapeType.position)
                {
                    // AreaCheck gives a non-negative distance on a hit and a negative value on a
                    // miss, so the test below keeps only hits.
                    float distance = AreaCheck.CheckPositionInRound(targetPos, GetAttackPosition(), roundShape.radius);
                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();
                        item.target = target;
                        item.distance = distance;
                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.round)
                {
                    // Round targets are tested with their own radius as well as the attack radius,
                    // so the body size takes part in the test, not just its centre.
                    float radius = ((RoundShape)targetShapeInfo).radius;
                    float distance = AreaCheck.CheckRoundInRound(targetPos, radius, GetAttackPosition(), roundShape.radius);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();
                        item.target = target;
                        item.distance = distance;
                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    float width = ((HalfHalfRectangleShape)targetShapeInfo).width;

                    float length = ((HalfHalfRectangleShape)targetShapeInfo).length;

                    // Rectangle targets are tested with their width, their length and the Y angle
                    // of the target's go.
                    float distance = AreaCheck.CheckRectangleInRound(targetPos, target.go.transform.eulerAngles.y, width, length, GetAttackPosition(), roundShape.radius);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();

                        item.target = target;

                        item.distance = distance;

                        targetItems.Add(item);
                    }
                }

            }

            // Called even when nothing was found. Under the all rule, Beat then receives an empty
            // list.
            SelectTargets(targetItems, hitAmountsInfo);
        }

        /// <summary>
        /// 45度的长方形
        /// </summary>
        /// <param name="shapeInfo"></param>
        /// <param name="hitAmountsInfo"></param>
        public void FindTargetInHalfHalfRectangle(BaseShapeInfo shapeInfo, HitAmountsInfo hitAmountsInfo)
        {
            // Same pipeline as the round search, but the attack area is a HalfHalfRectangleShape.
            List<TargetItem> targetItems = new List<TargetItem>();
            List<CharacterEntity> targets = Main.GetEntityManager().GetTargets(this, fieldOfView);
            // The cast runs once before the loop. A shapeInfo of another type throws here even
            // when there are no candidates.
            HalfHalfRectangleShape info = (HalfHalfRectangleShape)shapeInfo;

            for (int i = 0; i < targets.Count; i++)
            {

                CharacterEntity target = targets[i];
                if (!target.gameObject.activeSelf)
                    continue;
                if (!target.CanBeAttack())
                    continue;

                BaseShapeInfo targetShapeInfo = target.shapeData;
                Vector3 targetPos = target.socketList[SocketID.BosomSocket].transform.position;
                if (targetShapeInfo == null)
                {
                    continue;
                }

                //点类型
                if (targetShapeInfo.aoeShapeType == ShapeType.position)
                {
                    // For point targets the rectangle's facing comes from the owner's sprite flip,
                    // not from any transform: flipX true gives 180 and false gives 0.
                    float angles = owner.spriteRenderer.flipX?180:0;
                    float distance = AreaCheck.CheckPositionInHalfHalfRectangle(targetPos, GetAttackPosition(), angles, info.width, info.length);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();
                        item.target = target;
                        item.distance = distance;
                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.round)
                {
                    float radius = ((RoundShape)targetShapeInfo).radius;
                    // Round targets take the attack's rotation from the Z angle of this entity's
                    // transform, not from the sprite flip.
                    float distance = AreaCheck.CheckRoundInRectangle(targetPos, radius, GetAttackPosition(), transform.eulerAngles.z, info.width, info.length);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();
                        item.target = target;
                        item.distance = distance;
                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    float width = ((HalfHalfRectangleShape)targetShapeInfo).width;

                    float length = ((HalfHalfRectangleShape)targetShapeInfo).length;

                    // The target rectangle is oriented by the Z angle of the target's go, and the
                    // attack rectangle by the Y angle of this entity.
                    float distance = AreaCheck.CheckRectangleInRectangle(targetPos, target.go.transform.eulerAngles.z, width, length, GetAttackPosition(), transform.eulerAngles.y, info.width, info.length);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();

                        item.target = target;

                        item.distance = distance;

                        targetItems.Add(item);
                    }
                }
            }

            // Hands every hit found to the hit-count rule.
            SelectTargets(targetItems, hitAmountsInfo);
        }

        /// <summary>
        /// 直角长方形
        /// </summary>
        /// <param name="shapeInfo"></param>
        /// <param name="hitAmountsInfo"></param>
        public void FindTargetInHalfRectangle(BaseShapeInfo shapeInfo, HitAmountsInfo hitAmountsInfo)
        {
            // Same pipeline as the other searches, with a HalfRectangleShape attack area.
            List<TargetItem> targetItems = new List<TargetItem>();
            List<CharacterEntity> targets = Main.GetEntityManager().GetTargets(this, fieldOfView);
            // A shapeInfo that is not a HalfRectangleShape throws InvalidCastException here,
            // before the loop runs.
            HalfRectangleShape info = (HalfRectangleShape)shapeInfo;

            for (int i = 0; i < targets.Count; i++)
            {
                CharacterEntity target = targets[i];

                if (!target.gameObject.activeSelf)
                    continue;

                if (!target.CanBeAttack())
                    continue;

                BaseShapeInfo targetShapeInfo = target.shapeData;
                Vector3 targetPos = target.socketList[SocketID.BosomSocket].transform.position;
                if (targetShapeInfo == null)
                {
                    continue;
                }

                //点类型
                if (targetShapeInfo.aoeShapeType == ShapeType.position)
                {
                    // Point targets take the facing from the owner's sprite flip: 180 when
                    // flipped, 0 otherwise.
                    float angles = owner.spriteRenderer.flipX ? 180 : 0;

                    float distance = AreaCheck.CheckPositionInHalfRectangle(targetPos, GetAttackPosition(), angles, info.width, info.length);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();
                        item.target = target;
                        item.distance = distance;
                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.round)
                {
                    float radius = ((RoundShape)targetShapeInfo).radius;
                    // Round targets take the attack's rotation from the Z angle of this entity's
                    // transform.
                    float distance = AreaCheck.CheckRoundInRectangle(targetPos, radius, GetAttackPosition(), transform.eulerAngles.z, info.width, info.length);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();
                        item.target = target;
                        item.distance = distance;
                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    // The target's shape is read as a HalfHalfRectangleShape because that is the
                    // target type this branch matches, whatever the attack's own shape is.
                    float width = ((HalfHalfRectangleShape)targetShapeInfo).width;

                    float length = ((HalfHalfRectangleShape)targetShapeInfo).length;

                    float distance = AreaCheck.CheckRectangleInRectangle(targetPos, target.go.transform.eulerAngles.z, width, length, GetAttackPosition(), transform.eulerAngles.y, info.width, info.length);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();

                        item.target = target;

                        item.distance = distance;

                        targetItems.Add(item);
                    }
                }
            }

            // Hands the hits to SelectTargets.
            SelectTargets(targetItems, hitAmountsInfo);
        }

        /// <summary>
        /// 长方形
        /// </summary>
        /// <param name="shapeInfo"></param>
        /// <param name="hitAmountsInfo"></param>
        public void FindTargetInRectangle(BaseShapeInfo shapeInfo, HitAmountsInfo hitAmountsInfo)
        {
            // Same pipeline again, for a plain RectangleShape attack area.
            List<TargetItem> targetItems = new List<TargetItem>();
            List<CharacterEntity> targets = Main.GetEntityManager().GetTargets(this, fieldOfView);
            // This cast throws before the loop if shapeInfo is not a RectangleShape.
            RectangleShape info = (RectangleShape)shapeInfo;

            for (int i = 0; i < targets.Count; i++)
            {
                CharacterEntity target = targets[i];

                if (!target.gameObject.activeSelf)
                    continue;

                if (!target.CanBeAttack())
                    continue;

                BaseShapeInfo targetShapeInfo = target.shapeData;
                Vector3 targetPos = target.socketList[SocketID.BosomSocket].transform.position;
                if (targetShapeInfo == null)
                {
                    continue;
                }

                //点类型
                if (targetShapeInfo.aoeShapeType == ShapeType.position)
                {
                    // 不能根据角色的朝向判断
                    float angles = owner.spriteRenderer.flipX ? 180 : 0;

                    // The angle from the sprite flip is either 0 or 180, so for point targets the
                    // rectangle can only face one of two opposite directions.
                    float distance = AreaCheck.CheckPositionInRectangle(targetPos, GetAttackPosition(), angles, info.width, info.length);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();
                        item.target = target;
                        item.distance = distance;
                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.round)
                {
                    float radius = ((RoundShape)targetShapeInfo).radius;
                    // Round targets use the Z angle of this entity's transform as the attack
                    // rotation.
                    float distance = AreaCheck.CheckRoundInRectangle(targetPos, radius, GetAttackPosition(), transform.eulerAngles.z, info.width, info.length);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();
                        item.target = target;
                        item.distance = distance;
                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    float width = ((HalfHalfRectangleShape)targetShapeInfo).width;

                    float length = ((HalfHalfRectangleShape)targetShapeInfo).length;

                    // As in the other rectangle searches, the target's go Z angle and this
                    // entity's Y angle are passed.
                    float distance = AreaCheck.CheckRectangleInRectangle(targetPos, target.go.transform.eulerAngles.z, width, length, GetAttackPosition(), transform.eulerAngles.y, info.width, info.length);

                    if (distance >= 0)//没有距离就是不在该区域
                    {
                        TargetItem item = new TargetItem();

                        item.target = target;

                        item.distance = distance;

                        targetItems.Add(item);
                    }
                }
            }

            // Hands the hits to SelectTargets.
            SelectTargets(targetItems, hitAmountsInfo);
        }

        /// <summary>
        /// 扇形
        /// </summary>
        /// <param name="shapeInfo"></param>
        /// <param name="hitAmountsInfo"></param>
        public void FindTargetInSector(BaseShapeInfo shapeInfo, HitAmountsInfo hitAmountsInfo)
        {
            // Sector search. Here every target type takes the attack's facing from the Y angle of
            // this entity's transform, and no sprite flip is used.
            List<TargetItem> targetItems = new List<TargetItem>();
            List<CharacterEntity> targets = Main.GetEntityManager().GetTargets(this, fieldOfView);
            // A shapeInfo that is not a SectorShape throws InvalidCastException here.
            SectorShape info = (SectorShape)shapeInfo;
            for (int i = 0; i < targets.Count; i++)
            {
                CharacterEntity target = targets[i];

                if (!target.gameObject.activeSelf)
                    continue;

                if (!target.CanBeAttack())
                    continue;

                Vector3 targetPos = target.socketList[SocketID.BosomSocket].transform.position;

                BaseShapeInfo targetShapeInfo = target.shapeData;

                if (targetShapeInfo == null)
                {
                    continue;
                }

                //点类型
                if (targetShapeInfo.aoeShapeType == ShapeType.position)
                {
                    // The wedge spans halfAngle on each side of the facing, out to radius. For
                    // example, a halfAngle of 30 covers a wedge 60 wide in the same unit.
                    float distance = AreaCheck.CheckPositionInSector(targetPos, GetAttackPosition(), transform.eulerAngles.y, info.halfAngle, info.radius);

                    if (distance >= 0)//没有距离就是不在该扇形区域
                    {
                        TargetItem item = new TargetItem();
                        item.target = target;
                        item.distance = distance;
                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.round)
                {
                    float radius1 = ((RoundShape)targetShapeInfo).radius;
                    // Round targets are tested with their own radius, radius1, against the sector.
                    float distance = AreaCheck.CheckRoundInSector(targetPos, radius1, GetAttackPosition(), transform.eulerAngles.y, info.halfAngle, info.radius);

                    if (distance >= 0)//没有距离就是不在该扇形区域
                    {
                        TargetItem item = new TargetItem();

                        item.target = target;

                        item.distance = distance;

                        targetItems.Add(item);
                    }
                }
                else if (targetShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    float width = ((HalfHalfRectangleShape)targetShapeInfo).width;

                    float length = ((HalfHalfRectangleShape)targetShapeInfo).length;

                    // Unlike the rectangle searches, rectangle targets here are oriented by the Y
                    // angle of the target's go.
                    float distance = AreaCheck.CheckRectangleInSector(targetPos, target.go.transform.eulerAngles.y, width, length, GetAttackPosition(), transform.eulerAngles.y, info.halfAngle, info.radius);

                    if (distance >= 0)//没有距离就是不在该扇形区域
                    {
                        TargetItem item = new TargetItem();

                        item.target = target;

                        item.distance = distance;

                        targetItems.Add(item);
                    }
                }

            }

            // Hands the hits to SelectTargets.
            SelectTargets(targetItems, hitAmountsInfo);
        }

        /// <summary>
        /// 遍历并选择目标
        /// </summary>
        /// <param name="targets">能够被释放的所有目标</param>
        /// <param name="hitAmountsInfo">类型与数量</param>
        public void SelectTargets(List<TargetItem> targets, HitAmountsInfo hitAmountsInfo)

        {
            //全部命中
            if (hitAmountsInfo.attackAmountsType == AttackAmountsType.all)
            {
                // All: every candidate is hit in the order it was found, and an empty list still
                // reaches Beat.
                List<CharacterEntity> list = new List<CharacterEntity>();
                for (int i = 0; i < targets.Count; i++)
                {
                    list.Add(targets[i].target);
                }
                Beat(list);
            }
            //近战
            else if (hitAmountsInfo.attackAmountsType == AttackAmountsType.nearest)
            {
                // Nearest: choosing up to numbers targets from the candidates is left to the
                // entity manager.
                List<CharacterEntity> list = Main.GetEntityManager().GetNearestTargets(targets, hitAmountsInfo.numbers);
                Beat(list);
            }
            //随机选
            else if (hitAmountsInfo.attackAmountsType == AttackAmountsType.random)
            {
                // Random: draws numbers times without replacement. Each pick is removed from the
                // caller's list, so no target is picked twice and the list passed in ends up
                // shorter.
                List<CharacterEntity> list = new List<CharacterEntity>();
                for (int i = 0; i < hitAmountsInfo.numbers; i++)
                {
                    // The integer overload of Random.Range excludes its upper bound, so random is
                    // a valid index while the list has items. Once the list is empty, Range(0, 0)
                    // returns 0 and the else branch logs. For example, 3 candidates with numbers 5
                    // give 3 hits and 2 error logs.
                    int random = UnityEngine.Random.Range(0, targets.Count);
                    if (targets.Count > random)
                    {
                        list.Add(targets[random].target);
                        targets.RemoveAt(random);
                    }
                    else
                    {
                        Debug.LogError("targetcount : " + targets.Count + "    random : " + random);
                    }
                }
                Beat(list);
            }
            //指定目标
            else if (hitAmountsInfo.attackAmountsType == AttackAmountsType.target)
            {
                List<CharacterEntity> list = new List<CharacterEntity>();
                // Target: ignores the candidate list and the area, and hits only the owner's
                // current target if its hp is above 0. Otherwise Beat is not called at all. Any
                // attackAmountsType other than these four does nothing.
                if (owner.target != null && owner.target.fightData.hp > 0)
                {
                    list.Add(owner.target);
                    Beat(list);
                }
            }
        }

        /// <summary>
        /// 最终给目标人物造成伤害的方法
        /// </summary>
        /// <param name="target"></param>
        public virtual void Beat(List<CharacterEntity> target)
        {

        } 
        #endregion
    } 
}
