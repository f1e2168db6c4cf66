/*
 * Static area-of-effect target search. Each FindTargetIn* method fetches candidates from
 * EntityManager.GetTargets with the owner's fieldOfView and skips any character whose GameObject
 * is inactive or whose CanBeAttack is false. It tests each remaining candidate against the area
 * with the AreaCheck method that matches the candidate's own shapeData: point, circle or rotated
 * rectangle. The hits go to SelectTargets, which trims them by hitAmountsInfo. All five searches
 * return null rather than an empty list when nothing is hit, so callers must check for null, and a
 * positive AreaCheck result counts as a hit and is stored as the item's distance.
 */
using UnityEngine;
using System.Collections.Generic;
using Horizon.Model;
using Valsania.Entity;
using System;

namespace Valsania.Manager
{
	public class TargetFindManager
	{
		public TargetFindManager()
		{
		}

        #region common

        /// <summary>
        /// shapeInfo must be a RoundShape centred on position. The cast sits inside the loop, so a
        /// wrong shape throws only once a candidate passes the active and attackable checks; with
        /// no such candidate the method just returns null. Candidates with no shapeData are skipped
        /// here without logging.
        /// </summary>
        public static List<CharacterEntity> FindTargetInRound(BaseShapeInfo shapeInfo, CharacterEntity owner, bool isEnemy, Vector3 position, HitAmountsInfo hitAmountsInfo)
        {
            List<TargetItem> targets = new List<TargetItem>();
            // The candidate list is fetched again on every call; nothing is kept between searches.
            List<CharacterEntity> characters = Main.GetEntityManager().GetTargets(owner, isEnemy, owner.fieldOfView);
            for (int i = 0; i < characters.Count; i++)
            {
                CharacterEntity character = characters[i];
                if (!character.gameObject.activeSelf)
                    continue;
                if (!character.CanBeAttack())
                {
                    continue;
                }
                RoundShape rs = (RoundShape)shapeInfo;
                BaseShapeInfo tempShapeInfo = character.shapeData;
                // Replaces the candidate's height with the area's, so the test runs in the
                // horizontal plane and height differences are ignored. For example, a character at
                // (3, 5, 4) tested against an area at y 0 is checked at (3, 0, 4).
                Vector3 tempPos = new Vector3(character.GetPosition().x, position.y, character.GetPosition().z);
                if (tempShapeInfo == null)
                {
                    continue;
                }
                // A point-shaped candidate is tested by its flattened centre alone.
                if (tempShapeInfo.aoeShapeType == ShapeType.position)
                {
                    float distance = AreaCheck.CheckPositionInRound(tempPos, position, rs.radius);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.round)
                {
                    // A round candidate is tested as a circle of its own radius, not as a point.
                    float radius = ((RoundShape)tempShapeInfo).radius;
                    float distance = AreaCheck.CheckRoundInRound(tempPos, radius, position, rs.radius);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    float width = ((HalfHalfRectangleShape)tempShapeInfo).width;
                    float length = ((HalfHalfRectangleShape)tempShapeInfo).length;
                    // A rectangle candidate is oriented by the y rotation of its go transform. A
                    // candidate of any other shape type matches no branch and is never hit.
                    float distance = AreaCheck.CheckRectangleInRound(tempPos, character.go.transform.eulerAngles.y, width, length, position, rs.radius);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
            }
            // Returning early here also means SelectTargets is never handed an empty list by this
            // method.
            if (targets.Count == 0)
                return null;
            return SelectTargets(targets, hitAmountsInfo);
        }

        /// <summary>
        /// shapeInfo must be a HalfHalfRectangleShape oriented by angle. The cast happens before
        /// the loop, so a wrong shape throws even when there are no candidates. Points use the
        /// half-half rectangle test. Round and rectangle candidates use the same
        /// CheckRoundInRectangle and CheckRectangleInRectangle calls as the other rectangle
        /// searches, fed with this shape's width and length.
        /// </summary>
        public static List<CharacterEntity> FindTargetInHalfHalfRectangle(BaseShapeInfo shapeInfo, CharacterEntity owner, bool isEnemy, Vector3 position, float angle, HitAmountsInfo hitAmountsInfo)
        {
            List<TargetItem> targets = new List<TargetItem>();
            List<CharacterEntity> characters = Main.GetEntityManager().GetTargets(owner, isEnemy, owner.fieldOfView);
            HalfHalfRectangleShape hs = (HalfHalfRectangleShape)shapeInfo;
            for (int i = 0; i < characters.Count; i++)
            {
                CharacterEntity character = characters[i];
                if (!character.gameObject.activeSelf)
                    continue;
                if (!character.CanBeAttack())
                {
                    continue;
                }
                BaseShapeInfo tempShapeInfo = character.shapeData;
                Vector3 tempPos = new Vector3(character.GetPosition().x, position.y, character.GetPosition().z);
                // Unlike FindTargetInRound and FindTargetInSector, this search logs a candidate
                // without shapeData by name before skipping it.
                if (tempShapeInfo == null)
                {
                    Debug.LogError("targetShapeInfo is null : " + character.name);
                    continue;
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.position)
                {
                    // angle orients the area; the candidate's own facing plays no part in a point
                    // test.
                    float distance = AreaCheck.CheckPositionInHalfHalfRectangle(tempPos, position, angle, hs.width, hs.length);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.round)
                {
                    float radius = ((RoundShape)tempShapeInfo).radius;
                    float distance = AreaCheck.CheckRoundInRectangle(tempPos, radius, position, angle, hs.width, hs.length);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    float width = ((HalfHalfRectangleShape)tempShapeInfo).width;
                    float length = ((HalfHalfRectangleShape)tempShapeInfo).length;
                    // Both rectangles are oriented here: the candidate by its go y rotation and
                    // the area by angle.
                    float distance = AreaCheck.CheckRectangleInRectangle(tempPos, character.go.transform.eulerAngles.y, width, length, position, angle, hs.width, hs.length);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
            }
            if (targets.Count == 0)
                return null;
            return SelectTargets(targets, hitAmountsInfo);
        }

        /// <summary>
        /// Same flow as FindTargetInHalfHalfRectangle, but the area is a HalfRectangleShape and
        /// points use CheckPositionInHalfRectangle. Circle and rectangle candidates go through the
        /// shared rectangle checks with this shape's width and length. The cast before the loop
        /// throws on any other shape.
        /// </summary>
        public static List<CharacterEntity> FindTargetInHalfRectangle(BaseShapeInfo shapeInfo, CharacterEntity owner, bool isEnemy, Vector3 position, float angle, HitAmountsInfo hitAmountsInfo)
        {
            List<TargetItem> targets = new List<TargetItem>();
            List<CharacterEntity> characters = Main.GetEntityManager().GetTargets(owner, isEnemy, owner.fieldOfView);
            HalfRectangleShape hs = (HalfRectangleShape)shapeInfo;
            for (int i = 0; i < characters.Count; i++)
            {
                CharacterEntity character = characters[i];
                if (!character.gameObject.activeSelf)
                    continue;
                if (!character.CanBeAttack())
                {
                    continue;
                }
                BaseShapeInfo tempShapeInfo = character.shapeData;
                Vector3 tempPos = new Vector3(character.GetPosition().x, position.y, character.GetPosition().z);
                if (tempShapeInfo == null)
                {
                    Debug.LogError("targetShapeInfo is null : " + character.name);
                    continue;
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.position)
                {
                    float distance = AreaCheck.CheckPositionInHalfRectangle(tempPos, position, angle, hs.width, hs.length);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.round)
                {
                    float radius = ((RoundShape)tempShapeInfo).radius;
                    float distance = AreaCheck.CheckRoundInRectangle(tempPos, radius, position, angle, hs.width, hs.length);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    // As in every search, a rectangle candidate is read as a
                    // HalfHalfRectangleShape, whatever kind of rectangle the area is.
                    float width = ((HalfHalfRectangleShape)tempShapeInfo).width;
                    float length = ((HalfHalfRectangleShape)tempShapeInfo).length;
                    float distance = AreaCheck.CheckRectangleInRectangle(tempPos, character.go.transform.eulerAngles.y, width, length, position, angle, hs.width, hs.length);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
            }
            if (targets.Count == 0)
                return null;
            return SelectTargets(targets, hitAmountsInfo);
        }


        /// <summary>
        /// shapeInfo must be a RectangleShape, centred on position.
        /// </summary>
        public static List<CharacterEntity> FindTargetInRectangle(BaseShapeInfo shapeInfo, CharacterEntity owner, bool isEnemy, Vector3 position, float angle, HitAmountsInfo hitAmountsInfo)
        {
            // Only the point test, CheckPositionInRectangle, is specific to a full rectangle;
            // circle and rectangle candidates reuse the shared rectangle checks. As in the other
            // rectangle searches, the cast below throws on any other shape even when there are no
            // candidates.
            List<TargetItem> targets = new List<TargetItem>();
            List<CharacterEntity> characters = Main.GetEntityManager().GetTargets(owner, isEnemy, owner.fieldOfView);
            RectangleShape hs = (RectangleShape)shapeInfo;
            for (int i = 0; i < characters.Count; i++)
            {
                CharacterEntity character = characters[i];
                if (!character.gameObject.activeSelf)
                    continue;
                if (!character.CanBeAttack())
                {
                    continue;
                }
                BaseShapeInfo tempShapeInfo = character.shapeData;
                Vector3 tempPos = new Vector3(character.GetPosition().x, position.y, character.GetPosition().z);
                if (tempShapeInfo == null)
                {
                    Debug.LogError("targetShapeInfo is null : " + character.name);
                    continue;
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.position)
                {
                    float distance = AreaCheck.CheckPositionInRectangle(tempPos, position, angle, hs.width, hs.length);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.round)
                {
                    float radius = ((RoundShape)tempShapeInfo).radius;
                    float distance = AreaCheck.CheckRoundInRectangle(tempPos, radius, position, angle, hs.width, hs.length);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    float width = ((HalfHalfRectangleShape)tempShapeInfo).width;
                    float length = ((HalfHalfRectangleShape)tempShapeInfo).length;
                    float distance = AreaCheck.CheckRectangleInRectangle(tempPos, character.go.transform.eulerAngles.y, width, length, position, angle, hs.width, hs.length);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
            }
            if (targets.Count == 0)
                return null;
            return SelectTargets(targets, hitAmountsInfo);
        }


        /// <summary>
        /// shapeInfo must be a SectorShape placed at position. angle, together with the shape's
        /// halfAngle and radius, is passed to the sector check for every candidate shape. The cast
        /// is before the loop, and candidates without shapeData are skipped silently, as in
        /// FindTargetInRound.
        /// </summary>
        public static List<CharacterEntity> FindTargetInSector(BaseShapeInfo shapeInfo, CharacterEntity owner, bool isEnemy, Vector3 position, float angle, HitAmountsInfo hitAmountsInfo)
        {
            List<TargetItem> targets = new List<TargetItem>();
            List<CharacterEntity> characters = Main.GetEntityManager().GetTargets(owner, isEnemy, owner.fieldOfView);
            SectorShape ss = (SectorShape)shapeInfo;
            for (int i = 0; i < characters.Count; i++)
            {
                CharacterEntity character = characters[i];
                if (!character.gameObject.activeSelf)
                    continue;
                if (!character.CanBeAttack())
                {
                    continue;
                }
                Vector3 tempPos = new Vector3(character.GetPosition().x, position.y, character.GetPosition().z);
                BaseShapeInfo tempShapeInfo = character.shapeData;
                if (tempShapeInfo == null)
                {
                    continue;
                }
                if (tempShapeInfo.aoeShapeType == ShapeType.position)
                {
                    // The value returned for a hit becomes the distance that nearest selection
                    // later receives.
                    float distance = AreaCheck.CheckPositionInSector(tempPos, position, angle, ss.halfAngle, ss.radius);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.round)
                {
                    float radius = ((RoundShape)tempShapeInfo).radius;
                    float distance = AreaCheck.CheckRoundInSector(tempPos, radius, position, angle, ss.halfAngle, ss.radius);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
                else if (tempShapeInfo.aoeShapeType == ShapeType.half_halfRectangle)
                {
                    float width = ((HalfHalfRectangleShape)tempShapeInfo).width;
                    float length = ((HalfHalfRectangleShape)tempShapeInfo).length;
                    // A rectangle candidate passes its go y rotation along with its width and
                    // length.
                    float distance = AreaCheck.CheckRectangleInSector(tempPos, character.go.transform.eulerAngles.y, width, length, position, angle, ss.halfAngle, ss.radius);
                    if (distance > 0)
                    {
                        TargetItem item = new TargetItem();
                        item.target = character;
                        item.distance = distance;
                        targets.Add(item);
                    }
                }
            }
            if (targets.Count == 0)
                return null;
            return SelectTargets(targets, hitAmountsInfo);
        }

        #endregion

        /// <summary>
        /// Chooses among the hits by attackAmountsType. all returns every hit in candidate order.
        /// nearest hands the items and numbers to EntityManager.GetNearestTargets. Any other type
        /// picks at random.
        /// </summary>
        public static List<CharacterEntity> SelectTargets(List<TargetItem> targets, HitAmountsInfo hitAmountsInfo)
        {
            if (hitAmountsInfo.attackAmountsType == AttackAmountsType.all)
            {
                List<CharacterEntity> characters = new List<CharacterEntity>();
                for (int i = 0; i < targets.Count; i++)
                {
                    characters.Add(targets[i].target);
                }
                return characters;
            }
            else if (hitAmountsInfo.attackAmountsType == AttackAmountsType.nearest)
            {
                float tempDis = 0;
                // The distance stored in each TargetItem is what GetNearestTargets receives; this
                // method does no sorting itself.
                List<CharacterEntity> characters = Main.GetEntityManager().GetNearestTargets(targets, hitAmountsInfo.numbers);

                return characters;
            }
            else
            {
                List<CharacterEntity> characters = new List<CharacterEntity>();
                // Each random pick is removed from targets, so no character repeats and the
                // caller's list is consumed. The loop stops at numbers or when targets runs out.
                // For example, 5 hits with numbers 3 return 3 distinct characters and leave 2 in
                // targets; numbers 8 returns all 5; numbers 0 or below returns an empty list.
                for (int i = 0; i < hitAmountsInfo.numbers && targets.Count > 0; i++)
                {
                    int index = UnityEngine.Random.Range(0, targets.Count);
                    characters.Add(targets[index].target);
                    targets.RemoveAt(index);
                }
                return characters;
            }
        }
	}
}
