/*
 * Splits the entity into several bodies placed at its sockets. One socket, picked at random, keeps
 * the entity itself, and every other socket gets a newly spawned summoned enemy of the configured
 * type. Each body's socket position and entity are recorded by ID in two dictionaries, which are
 * cleared at each start. Once the original reaches idle state, IdleCor copies its current and
 * maximum HP to each copy and moves every body to its recorded position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valsania.Entity;
using Horizon.Model;
using UnityEngine;
using UnityEngine.PlayerLoop;

namespace Valsania.Components
{
	public class DivideBodyEvent : BaseSAEvent
	{
		private Dictionary<int, Vector3> posList = new Dictionary<int, Vector3>();
		private Dictionary<int, EnemyEntity> enemyDic = new Dictionary<int, EnemyEntity>();
		
		public DivideBodyEvent()
		{
			skillEventType = SkillEventType.DivideBody;
		}

		public override void OnEventStart()
		{
			base.OnEventStart();
			
			posList.Clear();
			enemyDic.Clear();

			var curModel = (DivideBodySkillEventModel) model;
			// Integer Range excludes the max, so with 3 sockets selfIndex is 0, 1 or 2 and exactly
			// one socket keeps the original.
			int selfIndex = UnityEngine.Random.Range(0, curModel.socketList.Count);
			for (int i = 0; i < curModel.socketList.Count; i++)
			{
				// Socket positions are sampled now, so IdleCor later uses where the sockets were
				// at event start.
				Vector3 socketPos = _entity.GetSocketPosition(curModel.socketList[i]);
				if (selfIndex == i)
				{
					posList.Add((int)_entity._model.id, socketPos);
					enemyDic.Add((int)_entity._model.id, (EnemyEntity)_entity);
				}
				else
				{
					CreateEnemy(curModel.enemyType, curModel.duration, socketPos);
				}
			}
			
			Main.GetInstance().StartCoroutine(IdleCor());
		}

		private void CreateEnemy(int enemyType, float duration, Vector3 position)
		{
			var data = new EntityModel();
			// This fresh ID keys the copy in callEntityList and in both dictionaries.
			data.id = Main.GetEntityManager().CreateID();
			data.position = new Vector3(100, 100, 100);
			EnemyLevelPropertyConfig config = EnemyLevelPropertyConfig.GetConfig(enemyType);
			data.path = config.path;
			data.delayTime = 0.5f;

			EnemyEntity enemyEntity = Main.GetEntityManager().OnSpawn<EnemyEntity>(data);
			enemyEntity.jingshi = 0;
			enemyEntity.type = enemyType;
			enemyEntity.isCall = true;
			enemyEntity.duration = duration;
			enemyEntity.owner = _entity;
			
			_entity.callEntityList.Add((int)data.id, enemyEntity);

			enemyDic.Add((int)enemyEntity._model.id, enemyEntity);
			posList.Add((int)enemyEntity._model.id, position);
			
			Main.GetInstance().StartCoroutine(SetHpCor(enemyEntity, position));
		}

		/// <summary>
		/// Checks for up to 2 seconds of accumulated time. On the first frame the copy is not
		/// stopped and has a GameObject, it is set to the fixed position and the coroutine ends.
		/// </summary>
		private IEnumerator SetHpCor(CharacterEntity entity, Vector3 targetPos)
		{
			float tick = 0;
			while (tick < 2)
			{
				tick += Time.deltaTime;
				if (!entity.isStop && entity.go != null)
				{
					entity.transform.position = new Vector3(100, 100, 100);
					yield break;
				}
				else
				{
					yield return 0;
				}
			}
		}

		private IEnumerator IdleCor()
		{
			while (_entity.state != StateType.IdleState)
			{
				yield return 0;
			}

			foreach (int id in posList.Keys)
			{
				// The original skips the HP copy because it is the source of the values.
				if (enemyDic[id] != _entity)
				{
					enemyDic[id].fightData.hp = _entity.fightData.hp;
					enemyDic[id].fightData.maxHP = _entity.fightData.maxHP;
					enemyDic[id].ShowProgress();
				}
				
				enemyDic[id].go.transform.position = posList[id];
			}
		}
	}
}
