/*
 * Runs a fight level's waves. It loads three difficulty prefabs, picks the current level's model,
 * and from StartGame creates one EnemyRoundManager per wave in order. Each enemy is tracked in a
 * flat list and in its wave's manager, found by the enemy's round index. The static currentRound
 * counts waves already shown, and wave managers compare against it to ignore deaths from
 * superseded waves. The next wave comes at once from SpawnNextRound or through a delayed,
 * pause-aware coroutine started by Spawn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Valsania.Entity;
using Horizon.Model;
namespace Valsania.Manager
{
	public class EnemyTeamManager {
 
		public GameLevelModel easyLevelModel;

		public GameLevelModel hardLevelModel;

		public GameLevelModel crazyLevelModel;


		public static LevelModel currentLevelModel;

		public List<CharacterEntity> enemyList = new List<CharacterEntity>();

		private Dictionary<int , EnemyRoundManager> enemyRoundManagerMap = new Dictionary<int , EnemyRoundManager>() ; 
 
		public Transform top;

		public Transform down;

		public static int currentRound = 0;

		public BaseStageEntity selectEffect;

		private Coroutine _showNextRoundEnemyCor;

		public EnemyTeamManager ()
		{
 
		}

		public void OnInit( Transform top , Transform down )
		{
			this.top = top;
			this.down = down;
			 
			EntityModel entityModel = new EntityModel();
			entityModel.id = Main.GetEntityManager().CreateID();
			entityModel.path = "GameLevel/easylevel";
			// Loading is asynchronous; each model field stays null until its callback runs.
			entityModel.loadFinishCallback = delegate(UnityEngine.Object o) {
				GameObject go = o as GameObject;
				easyLevelModel = go.GetComponent< GameLevelModel >();
			};
			Main.GetEntityManager().OnSpawn<BaseStageEntity>(entityModel);

			 
			EntityModel entityModel1 = new EntityModel ();
			entityModel1.id = Main.GetEntityManager ().CreateID ();
			entityModel1.path = "GameLevel/hardlevel";
			entityModel1.loadFinishCallback = delegate(UnityEngine.Object o) {
				GameObject go = o as GameObject;
				hardLevelModel = go.GetComponent< GameLevelModel >();
			};
			Main.GetEntityManager ().OnSpawn<BaseStageEntity> (entityModel1);

			EntityModel entityModel2 = new EntityModel ();
			entityModel2.id = Main.GetEntityManager ().CreateID ();
			entityModel2.path = "GameLevel/crazylevel";
			entityModel2.loadFinishCallback = delegate(UnityEngine.Object o) {
				GameObject go = o as GameObject;
				crazyLevelModel = go.GetComponent< GameLevelModel >();
			};
			Main.GetEntityManager ().OnSpawn<BaseStageEntity> (entityModel2);
		}

		public void CreateSelectEffect()
		{
			if(selectEffect != null)
			{
				selectEffect.Clear();
			}
			EntityModel model = new EntityModel();
			model.path = "Go/dianji/effect_dxuanzhong";
			model.position = new Vector3(100 , 100 , 100);
			selectEffect = Main.GetEntityManager().OnSpawn<BaseStageEntity>(model);
		}

		public void AddEnemy(CharacterEntity enemy )
		{
			EnemyEntity en = (EnemyEntity)enemy ;
			if(en.round < EnemyTeamManager.currentLevelModel.roundList.Count )
			{
				enemyRoundManagerMap[en.round].AddEnemy(enemy);
				enemyList.Add(enemy);
			}
			else
			{
				Debug.LogError("Error AddEnemy currentRound : " + currentRound + "   currentLevelModel.roundList.Count : " + EnemyTeamManager.currentLevelModel.roundList.Count) ;
			}
		}

		public void RemoveEnemy(CharacterEntity enemy)
		{
			// Summoned entities are not tracked by wave and are only logged.
			if(enemy is Valsania.Entity.CallEntity)
			{
				Debug.LogError("RemoveEnemy enemy is call entity : " + enemy.go.name + "  id : " + enemy._model.id);
				return ;
			}
			EnemyEntity en = (EnemyEntity)enemy ;
			if(en.round < EnemyTeamManager.currentLevelModel.roundList.Count )
			{
				enemyRoundManagerMap[en.round].RemoveEnemy(enemy , EnemyTeamManager.currentRound );
				if(enemyList.Contains(enemy))
				{
					enemyList.Remove(enemy);
				}
			}
			else
			{
				Debug.LogError("Error RemoveEnemy currentRound : " + currentRound + "   currentLevelModel.roundList.Count : " + EnemyTeamManager.currentLevelModel.roundList.Count) ;
			}
			 
			 
			 
		}

		
		/// <summary>
		/// Only the easy model is searched, so it must have finished loading. If no levelID
		/// matches, currentLevelModel keeps its previous value.
		/// </summary>
		public void InitView()
		{
			GameLevelModel m = easyLevelModel;
			for(int i = 0 ; i < m.levelModelList.Count ; i++)
			{
				if(m.levelModelList[i].levelID == LevelManager.currentFightLevel)
				{
					EnemyTeamManager.currentLevelModel = m.levelModelList[i];
					break;
				}
			}
		}

		private void GameLevelModelLoadFinish(UnityEngine.Object go)
		{
			GameObject gameObject = go as GameObject;
			easyLevelModel = gameObject.GetComponent< GameLevelModel >();
		}

		/// <summary>
		/// Does nothing while a fight is running; otherwise it resets wave state, shows wave 0 and
		/// applies four talents.
		/// </summary>
		public void StartGame()
		{
			if(!Main.isFighting)
			{
				Main.isFighting = true;
				currentRound = 0 ;
				CreateSelectEffect();
				enemyRoundManagerMap.Clear();
				ShowNextRoundEnemy();

				Main.GetTalentManager().Deal(TalentType.ControlFlyTalent , this);
				Main.GetTalentManager().Deal(TalentType.ControlShieldTalent , this);
				Main.GetTalentManager().Deal(TalentType.SelfCureTalent , this);
				Main.GetTalentManager().Deal(TalentType.CDCoolDownTalent , this);

			}
		}

		/// <summary>
		/// Waits 4 seconds, then waits longer while the game is paused, before showing the next
		/// wave.
		/// </summary>
		IEnumerator SpawnNextRoundEnemyCor()
		{
			yield return new WaitForSeconds( 4 );
			while (Main.GetGameManager ().isPause) {
				yield return null;
			}
			ShowNextRoundEnemy();
			 

		}

		/// <summary>
		/// Ignored while paused; otherwise cancels any pending delayed spawn and shows the next
		/// wave at once.
		/// </summary>
		public void SpawnNextRound()
		{
			if(Main.GetGameManager().isPause)
			{
				return ;
			}
			if(_showNextRoundEnemyCor != null)
			{
				Main.GetInstance().StopCoroutine(_showNextRoundEnemyCor);
				_showNextRoundEnemyCor = null;
			}
			ShowNextRoundEnemy();
		}
		public void Spawn(int roundNumber)
		{
			// Skipped when a wave after roundNumber + 1 has already been shown. A new call
			// replaces any pending delay.
			if(currentRound > roundNumber + 1)
			{
				return;
			}
			if(_showNextRoundEnemyCor != null)
			{
				Main.GetInstance().StopCoroutine(_showNextRoundEnemyCor);
				_showNextRoundEnemyCor = null;
			}
			_showNextRoundEnemyCor = Main.GetInstance().StartCoroutine(SpawnNextRoundEnemyCor());
		}

		private void ShowNextRoundEnemy()
		{
			EnemyRoundManager roundManager = new EnemyRoundManager();
			// The map entry must exist before Init, because Init spawns enemies whose AddEnemy
			// looks up their wave here. currentRound is bumped afterwards, so it then equals the
			// number of waves shown.
			enemyRoundManagerMap.Add(currentRound , roundManager);
			roundManager.Init(currentLevelModel.roundList[  currentRound  ] , currentRound , currentLevelModel.roundList.Count , top.position.x , top.position.y , down.position.y);
			currentRound  ++;
		}

		public void StopAI()
		{
			// Skips null entries and entities without an AI controller.
			for (int i = 0; i < enemyList.Count;i++) {
				if (enemyList [i] == null || enemyList [i].aiController == null) {
					continue;
				}
				enemyList [i].aiController.StopAI ();
			}
		}

	}

}
