/*
 * Sends the entity charging at a member of the self team, then casts a finishing skill on arrival.
 * OnEventStart picks a target in priority order: a random member of backList, then a random member
 * of frontList, then the shuijing entity if it has HP left. If none qualifies, _target keeps its
 * earlier value. MoveToTarget runs on Main and steps MoveToDestination each frame until it returns
 * false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;

namespace Valsania.Components
{
	public class KuangbaoEvent : BaseSAEvent
	{
		private CharacterEntity _target;
		
		public KuangbaoEvent()
		{
			skillEventType = SkillEventType.Kuangbao;
		}

		public override void OnEventStart()
		{
			base.OnEventStart();
			
			if (FindBackTarget())
			{}
			else if (FindFrontTarget())
			{}
			else if (FindShuijing())
			{}

			Main.GetInstance().StartCoroutine(MoveToTarget());
		}

		private bool FindBackTarget()
		{
			if (Main.GetSelfTeamManager().backList.Count == 0)
			{
				return false;
			}

			// Integer Range(0, Count) yields 0 to Count-1, so every index is valid.
			int index = UnityEngine.Random.Range(0, Main.GetSelfTeamManager().backList.Count);
			_target = Main.GetSelfTeamManager().backList[index];
			return true;
		}
		
		private bool FindFrontTarget()
		{
			if (Main.GetSelfTeamManager().frontList.Count == 0)
			{
				return false;
			}

			int index = UnityEngine.Random.Range(0, Main.GetSelfTeamManager().frontList.Count);
			_target = Main.GetSelfTeamManager().frontList[index];
			return true;
		}

		private bool FindShuijing()
		{
			if (Main.GetSelfTeamManager().shuijingEntity.fightData.hp <= 0)
			{
				return false;
			}
			
			_target = Main.GetSelfTeamManager().shuijingEntity;
			return true;
		}
		
		private IEnumerator MoveToTarget()
		{
			// An unattackable target ends the event with no movement and no finishing skill.
			if (!_target.CanBeAttack())
			{
				yield break;
			}

			_entity.PlayMoveAnimation();
				
			while (MoveToDestination())
			{
				yield return null;
			}

			// Movement also ends on death, and this check keeps a dead entity from casting.
			if (_entity.fightData.hp <= 0)
			{
				yield break;
			}
			
			KuangbaoSkillEventModel kuangbaoModel = (KuangbaoSkillEventModel) model;
			_entity.PlaySkill(kuangbaoModel.finishSkillId, true);
		}
		
		protected bool MoveToDestination()
		{
			if (_entity.fightData.hp <= 0)
			{
				return false;
			}
			
			KuangbaoSkillEventModel curModel = (KuangbaoSkillEventModel) model;
			
			//转身
			if (_entity.GetPosition().x > _target.GetPosition().x)
			{
				// Flipped when the target lies to the left.
				_entity.spriteRenderer.flipX = true;
			}
			else
			{
				_entity.spriteRenderer.flipX = false;
			}
			
			//终止条件
			if ((_entity.GetPosition() - _target.GetPosition()).sqrMagnitude < 1.0f)
			{
				// Arrival is a distance below 1 (squared distance under 1.0).
				return false;	
			}
			
			//计算目标向量
			Vector3 direction = (_target.GetPosition() - _entity.GetPosition());
			// Aims at a point one unit toward the target. Lerping toward it with t = deltaTime *
			// speed moves about t units, e.g. 0.016 * 5 = 0.08 units this frame.
			Vector3 position = direction.normalized + _entity.GetPosition();
 
			//开始移动
			_entity.go.transform.position = Vector3.Lerp(_entity.go.transform.position, position, Time.deltaTime * curModel.speed);
			return true;
		}
	}
}
