/*
 * Runs an attack placed at the owner's attack position that damages targets once or over a period.
 * LoadFinish does the first hit, either on the owner's target directly or through the shape search
 * chosen by areaShapeInfo, and clears at once for a once hit. For a duration hit, Update repeats
 * the search either a fixed number of times spaced by duration, or every frame until duration
 * passes. Both paths end in the private Beat, which uses _hitTargetList to hit each target once
 * between clears.
 */
using System.Collections.Generic;
using Valsania.Manager;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Entity
{
	/// <summary>
	/// Init data: the event model, the owner and the transform the attack attaches to.
	/// </summary>
	public class AttackEntityModel:EntityModel
	{
		public AttackSkillEventModel attackSkillEventModel;
		public CharacterEntity owner;
		public Transform attachingObject;
	}
	
	public class AttackEntity:BaseAttackEntity
	{
		private AttackSkillEventModel _eventModel;
		private float _intervalTime = 0;
		/// <summary>
		/// Counts the searches run after the one in LoadFinish; compared against hitCount.
		/// </summary>
		private int _hitCount = 0;

		private FightData _fightData;
		
		private List<CharacterEntity> _hitTargetList = new List<CharacterEntity>();

		/// <summary>
		/// Handlers are registered in the constructor, so each instance holds one set.
		/// </summary>
		protected System.Collections.Generic.Dictionary<ShapeType, System.Action<BaseShapeInfo,HitAmountsInfo>> _findHandlerDic = new System.Collections.Generic.Dictionary<ShapeType, System.Action<BaseShapeInfo,HitAmountsInfo>>();

		public AttackEntity()
		{
			_findHandlerDic.Add(ShapeType.round,FindTargetInRound );
			_findHandlerDic.Add(ShapeType.half_halfRectangle,FindTargetInHalfHalfRectangle );
			_findHandlerDic.Add(ShapeType.sector,FindTargetInSector );
			_findHandlerDic.Add(ShapeType.halfRectangle,FindTargetInHalfRectangle );
			_findHandlerDic.Add(ShapeType.rectangle,FindTargetInRectangle );
		}
		
		public override void OnInit(EntityModel bmodel)
		{
			_eventModel = (bmodel as AttackEntityModel).attackSkillEventModel;
			owner = (bmodel as AttackEntityModel).owner;
			attachingObject = (bmodel as AttackEntityModel).attachingObject;
			isMagic = owner.isMagic;
			isEnemy = owner.isEnemy;
			_fightData = owner.fightData.Clone();
			_fightData.owner = this;

			fieldOfView = owner.fieldOfView;
			base.OnInit(bmodel);
		}
		
		public override void LoadFinish()
		{
			_hitTargetList.Clear();
			transform.parent = attachingObject;
			transform.localPosition = Vector3.zero;
			transform.localEulerAngles = Vector3.zero;

			// Setting the world position after zeroing the local one places the attack at the
			// owner's attack point while it stays parented.
			transform.position = owner.GetAttackPosition();
			
			// A target-type attack hits the owner's current target without any shape search; with
			// no target, it hits nothing.
			if (_eventModel.hitAmountsInfo.attackAmountsType == AttackAmountsType.target)
			{
				if (owner.target != null)
				{
					Beat(owner.target);	
				}
			}
			else
			{
				_findHandlerDic[_eventModel.areaShapeInfo.aoeShapeType](_eventModel.areaShapeInfo, _eventModel.hitAmountsInfo );	
			}
			
			
			IsLoadFinish = true;
			name = "AttackEntity";
			// A once hit ends in the same frame as its single search.
			if (_eventModel.hitType == HitType.once)
			{
				Clear();
			}
		}

		public void Update()
		{
			if (!IsLoadFinish)
			{
				return;
			}

			if (isStop)
			{
				return;
			}
			if (_eventModel.hitType == HitType.duration)
			{
				_intervalTime += Time.deltaTime;
				// With several hits, duration is the gap between searches, and the attack stops
				// once the count reaches hitCount, which allows hitCount searches.
				if (_eventModel.hitCount > 1)
				{
					if (_hitCount >= _eventModel.hitCount)
					{
						Clear();
						return;
					}
					// For example, hitCount 3 and duration 0.5 search at about 0.5, 1.0 and 1.5
					// seconds after load, besides the search in LoadFinish, and the frame after
					// the third one clears the entity.
					if (_intervalTime > _eventModel.duration)
					{
						_intervalTime = 0;
						_hitCount++;
						_findHandlerDic[_eventModel.areaShapeInfo.aoeShapeType](_eventModel.areaShapeInfo, _eventModel.hitAmountsInfo );
						_hitTargetList.Clear();
					}
				}
				else
				{
					// With one hit or fewer, the area is searched every frame until duration
					// passes; the hit list is not cleared, so each target is hit once in that
					// time.
					if (_intervalTime > _eventModel.duration)
					{
						Clear();
						return;
					}
					_findHandlerDic[_eventModel.areaShapeInfo.aoeShapeType](_eventModel.areaShapeInfo, _eventModel.hitAmountsInfo );
				}
				
				
			}

		}


		public override void Beat(List<CharacterEntity> targets)
		{
			base.Beat(targets);
			for (int i = 0; i < targets.Count; i++)
			{
				var target = targets[i];
				Beat(target);
			
			}
		
		}
		/// <summary>
		/// Skips targets already hit, then blocked ones, then ones that cannot be attacked. Because
		/// the block check comes first, a blocking target plays its block skill even when it could
		/// not be attacked. Only positive damage records the target.
		/// </summary>
		private void Beat(CharacterEntity target)
		{	
			if (_hitTargetList.Contains(target))
			{
				return;
			}
			
			if (IsHitOnBlock(target))
			{
				return;
			}
			
			if (!target.CanBeAttack())
			{
				return;
			}
			var hurt=target.BeatenBackClient(_fightData,owner,_eventModel.beatenInfo,_eventModel.beatenEffectInfo,_eventModel.percent);
			if (hurt>0)
			{
				_hitTargetList.Add(target);
			}
		}

		/// <summary>
		/// isBlock blocks from any side; isBlockFront blocks only when the owner's x is less than
		/// the target's.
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
}
