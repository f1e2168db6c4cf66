/*
 * Periodically finds characters in an area around the halo's holder and gives each of them the
 * buffs listed in the model, then takes those buffs away when the halo ends. Every frame, OnUpdate
 * runs OnDeal, which uses its own timer, before the base lifetime check. For each item, the enemy
 * or friend setting picks the side flag and the model's shape picks the search routine.
 * _appliedList records which entity got which item so that repeat scans skip it, and _entityList
 * keeps every entity touched so OnDestroy can remove their buffs.
 */
using UnityEngine;
using System.Collections.Generic;
using Valsania.Entity;
using Valsania.Manager;
using Horizon.Model;

namespace Valsania.Buff
{
    /// <summary>
    /// 光环.
    /// </summary>
    public class HaloBuff : BaseBuff
    {
        private float _timeTemp;

		/// <summary>
		/// Distinct entities that received any item's buff, kept for cleanup.
		/// </summary>
		private List<CharacterEntity> _entityList = new List<CharacterEntity>();

		/// <summary>
		/// Pairs of entity and item index. KeyValuePair equality compares both fields, so Contains
		/// finds an earlier grant of the same item to the same entity.
		/// </summary>
		private List<KeyValuePair<CharacterEntity, int>> _appliedList = new List<KeyValuePair<CharacterEntity, int>>();

		public HaloBuff ()
		{
		}
		
		public override void OnStart ()
		{
			base.OnStart ();
			HaloBuffModel m = (HaloBuffModel)model;
			// Starting at the interval makes the first OnDeal pass its check at once, so targets
			// receive buffs on the first update.
			_timeTemp = m.interval;
		}

		public override void OnUpdate (float deltaTime)
		{
			OnDeal();
			
			base.OnUpdate (deltaTime);
		}

        public override void OnDeal()
        {
            base.OnDeal();

            HaloBuffModel m = (HaloBuffModel)model;
            // Counts with Unity's Time.deltaTime rather than the step passed to OnUpdate.
            _timeTemp += Time.deltaTime;
            if (_timeTemp < m.interval)
            {
                return;
            }
			
            _timeTemp = 0;
			
			List<CharacterEntity> entityList = null; 
			
			HitAmountsInfo hitAmountsInfo = new HitAmountsInfo ();
			hitAmountsInfo.attackAmountsType = AttackAmountsType.all;
			for (int i = 0; i < m.haloBuffItemList.Count; i++) 
			{
				var item = m.haloBuffItemList[i];
				if(item.targetType == TargetType.enemy)
				{
					switch(m.areaShapeInfo.aoeShapeType)
					{
					case ShapeType.round:
						// Enemies are found by passing the inverse of the holder's isEnemy flag,
						// while the friend branch passes the flag itself.
						entityList = TargetFindManager.FindTargetInRound(m.areaShapeInfo, target, !target.isEnemy, target.GetPosition (), hitAmountsInfo);
						break;
					case ShapeType.half_halfRectangle :
						entityList = TargetFindManager.FindTargetInHalfHalfRectangle(m.areaShapeInfo, target, !target.isEnemy, target.GetPosition (), target.go.transform.eulerAngles.y, hitAmountsInfo);
						break;
					case ShapeType.sector:
						entityList = TargetFindManager.FindTargetInSector(m.areaShapeInfo, target, !target.isEnemy, target.GetPosition (), target.go.transform.eulerAngles.y, hitAmountsInfo);
						break;
					case ShapeType.halfRectangle:
						entityList = TargetFindManager.FindTargetInHalfRectangle(m.areaShapeInfo, target, !target.isEnemy, target.GetPosition (), target.go.transform.eulerAngles.y, hitAmountsInfo);
						break;
					case ShapeType.rectangle:
						entityList = TargetFindManager.FindTargetInRectangle(m.areaShapeInfo, target, !target.isEnemy, target.GetPosition (), target.go.transform.eulerAngles.y, hitAmountsInfo);
						break;
					}
				}
				else if(item.targetType == TargetType.friend)
				{
					switch(m.areaShapeInfo.aoeShapeType)
					{
					case ShapeType.round:
						entityList = TargetFindManager.FindTargetInRound(m.areaShapeInfo, target, target.isEnemy, target.GetPosition (), hitAmountsInfo);
						break;
					case ShapeType.half_halfRectangle :
						entityList = TargetFindManager.FindTargetInHalfHalfRectangle(m.areaShapeInfo, target, target.isEnemy, target.GetPosition (), target.go.transform.eulerAngles.y, hitAmountsInfo);
						break;
					case ShapeType.sector:
						entityList = TargetFindManager.FindTargetInSector(m.areaShapeInfo, target, target.isEnemy, target.GetPosition (), target.go.transform.eulerAngles.y, hitAmountsInfo);
						break;
					case ShapeType.halfRectangle:
						entityList = TargetFindManager.FindTargetInHalfRectangle(m.areaShapeInfo, target, target.isEnemy, target.GetPosition (), target.go.transform.eulerAngles.y, hitAmountsInfo);
						break;
					case ShapeType.rectangle:
						entityList = TargetFindManager.FindTargetInRectangle(m.areaShapeInfo, target, target.isEnemy, target.GetPosition (), target.go.transform.eulerAngles.y, hitAmountsInfo);
						break;
					}
				}
				
				if(entityList == null)
				{
					// A null search logs an error and returns, so the remaining items are not
					// processed on this tick.
					Debug.LogError("加光环没有目标 : " + m.id);
					return;
				}
				for (int j = 0; j < entityList.Count; j++) 
				{
					CharacterEntity entity = entityList[j];
					// An entity gets each item's halo buff once per halo lifetime.
					KeyValuePair<CharacterEntity, int> applied = new KeyValuePair<CharacterEntity, int>(entity, i);
					if(_appliedList.Contains(applied))
					{
						continue;
					}
					entity.AddBuff(item.buffID, target, true);
					_appliedList.Add(applied);
					if(!_entityList.Contains(entity))
					{
						_entityList.Add(entity);
					}
				}
			}
        }

		public override void OnDestroy ()
		{
			// Base cleanup runs first. Then each listed buff ID is removed from every entity that
			// was ever granted one, whether or not it is still in range, and the lists are cleared
			// so a pooled halo starts empty.
			base.OnDestroy ();
			
			HaloBuffModel m = (HaloBuffModel)model;
			for (int i = 0; i < _entityList.Count; i++) 
			{
				CharacterEntity entity = _entityList[i];
				for (int j = 0; j < m.haloBuffItemList.Count; j++) 
				{
					var item = m.haloBuffItemList[j];
					entity.RemoveBuff(item.buffID);
				}
			}
			_entityList.Clear();
			_appliedList.Clear();
		}
    }
}
