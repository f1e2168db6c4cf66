/*
 * Drives one wave of a fight level. Init spawns the wave's enemies from a RoundModel and may start
 * a boss story or a delayed tutorial. Spawned enemies return to this object's list through
 * EnemyTeamManager.AddEnemy. RemoveEnemy decides what follows each death: finish the level on the
 * last wave, offer a next-wave button once few enemies remain, or ask EnemyTeamManager for the
 * next wave after a clear. Tutorial coroutines count only unpaused time before pausing the game
 * for a teaching view.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Valsania.Entity;
using Horizon.Model;
namespace Valsania.Manager
{
	public class EnemyRoundManager {
		public List<CharacterEntity> enemyList = new List<CharacterEntity>();
		public int roundNumber;
		public int totalRoundNumber;
		private RoundModel _roundModel ;
		 
		/// <summary>
		/// Denominator for the remaining-enemy ratio: this wave's enemy count minus the enemies
		/// that cannot be attacked.
		/// </summary>
		private int _enemyTotalCount ;
		private float _topY;
		private float _downY;
		private float _topX;

		/// <summary>
		/// Keeps ShowNextSpawnBtn to one send per wave.
		/// </summary>
		private bool _isShopNextBtn = false;
		private StoryFinishHandler _storyFinishHander;
		public EnemyRoundManager()
		{
	 

			 
		}

		public void Init(RoundModel roundModel , int roundNumber , int totalRound , float topX , float topY , float  downY )
		{
			_roundModel = roundModel ;
			this.roundNumber = roundNumber;
			totalRoundNumber = totalRound;
			_topY = topY;
			_downY = downY;
			_topX = topX;

			_storyFinishHander +=  new StoryFinishHandler(StoryFinish);


			ShowRoundEnemy();

			// The boss story plays on the last wave of every twelfth level; for example, level 24
			// with 3 rounds at round index 2. Tutorials start on round 0 of levels 1 and 2 and
			// round 1 of level 9 if not yet passed.
			if (LevelManager.currentFightLevel % 12 == 0 && roundNumber + 1 == totalRound) {
				ShowBossStory() ;
			} else if(LevelManager.currentFightLevel == 1 && roundNumber == 0) {
				if (!Main.GetNewTeachManager ().IsPass (NewTeachType.teach_6)) 
				{
					// Stops a previous run of this tutorial so only one copy is waiting.
					if(_corteach6 != null)
					{
						Main.GetInstance().StopCoroutine(_corteach6);
						_corteach6 = null;
					}
					_corteach6 = Main.GetInstance ().StartCoroutine (NewTeach6Cor ());
				}
			} else if(LevelManager.currentFightLevel == 2 && roundNumber == 0) {
				if (!Main.GetNewTeachManager ().IsPass (NewTeachType.Teach_9)) 
				{
					if(_corteach9 != null)
					{
						Main.GetInstance().StopCoroutine(_corteach9);
						_corteach9 = null;
					}
					_corteach9 = Main.GetInstance ().StartCoroutine (NewTeach9Cor ());
				}
			} else if(LevelManager.currentFightLevel == 9 && roundNumber == 1) {
				if (!Main.GetNewTeachManager ().IsPass (NewTeachType.Teach_11)) 
				{
					if(_corteach11 != null)
					{
						Main.GetInstance().StopCoroutine(_corteach11);
						_corteach11 = null;
					}
					_corteach11 = Main.GetInstance ().StartCoroutine (NewTeach11Cor ());
				}
			}
		}
		Coroutine _corteach6;
		Coroutine _corteach9;
		Coroutine _corteach11;

		/// <summary>
		/// Counts up to 7 unpaused seconds, and cancels if the fight has ended after 4 of them or
		/// at the end. Otherwise it locks tap input, pauses the game, stops animations and opens
		/// the tutorial.
		/// </summary>
		IEnumerator NewTeach6Cor()
		{
			float tick = 0;
			while (tick < 7f) {
				if (tick > 4 && !Main.isFighting) {
					yield break;
				}
				if (Main.GetGameManager ().isPause) {
					yield return null;
				} else {
					tick += Time.deltaTime;
					yield return null;
				} 
			}

			if (!Main.isFighting) {
				yield break;
			}

			if (!Main.GetNewTeachManager ().IsPass (NewTeachType.teach_6)) {
				
				Main.GetSelfTeamManager ().tapUI = true;

				Main.GetGameManager ().isPause = true;

				Main.GetEntityManager ().StopOthersAnimationWithoutEntity (null);

				Main.GetNotificationManager ().SendNotification ("ZhujueNewTeach");
			}

		}

		/// <summary>
		/// Same timing pattern with a 9-second wait.
		/// </summary>
		IEnumerator NewTeach9Cor()
		{
			Debug.LogError ("枪手教学出场");
			float tick = 0;
			while (tick < 9f) {
				if (tick > 4 && !Main.isFighting) {
					yield break;
				}
				if (Main.GetGameManager ().isPause) {
					yield return null;
				} else {
					tick += Time.deltaTime;
					yield return null;
				} 
			}
			if (!Main.isFighting) {
				yield break;
			}
			if (!Main.GetNewTeachManager ().IsPass (NewTeachType.Teach_9)) {

				Debug.LogError ("枪手教学正式登陆出场");
				Main.GetSelfTeamManager ().tapUI = true;

				Main.GetGameManager ().isPause = true;

				Main.GetEntityManager ().StopOthersAnimationWithoutEntity (null);

				Main.GetNotificationManager ().SendNotification ("OpenSwitchCareerSniperNewTeachView");
			}

		}


		/// <summary>
		/// Same pattern with a 10-second wait and cancellation allowed after 3 seconds.
		/// </summary>
		IEnumerator NewTeach11Cor()
		{
			float tick = 0;
			while (tick < 10f) {
				if (tick > 3 && !Main.isFighting) {
					yield break;
				}
				if (Main.GetGameManager ().isPause) {
					yield return null;
				} else {
					tick += Time.deltaTime;
					yield return null;
				} 
			}
			if (!Main.isFighting) {
				yield break;
			}
			if (!Main.GetNewTeachManager ().IsPass (NewTeachType.Teach_11)) {
				Main.GetSelfTeamManager ().tapUI = true;

				Main.GetGameManager ().isPause = true;

				Main.GetEntityManager ().StopOthersAnimationWithoutEntity (null);

				Main.GetNotificationManager ().SendNotification ("OpenSwitchCareerLierenNewTeachView");
			}

		}


		/// <summary>
		/// Pauses the fight and switches to boss music, then builds story lines for chapters 1 to
		/// 4; any other chapter sends an empty list. StoryFinish, passed as the callback, lifts the
		/// pause and sends BossWarning.
		/// </summary>
		private void ShowBossStory()
		{
			Main.GetAudioManager ().StopAudio (SelfTeamManager.currentMusic);
			Main.GetAudioManager().PlayAudio ("audio/bg/fightBoss", true, Camera.main.transform , true );
			Main.GetSelfTeamManager ().tapUI = true;
			Main.GetGameManager().isPause = true;
			Main.GetEntityManager().StopOthersAnimationWithoutEntity(null);

			List<StoryItem> storyItems = new List<StoryItem>() ;

			switch (LevelManager.currentFightCapture) {
			case 1:
				StoryItem storyItemA =  Main.GetStoryManager().CreateStoryItem( 200 , false , 5005);
				storyItems.Add(storyItemA);
				StoryItem storyItemB =  Main.GetStoryManager().CreateStoryItem( 300 , false , 5006);
				storyItems.Add(storyItemB);
				StoryItem storyItemC =  Main.GetStoryManager().CreateStoryItem( 100 , false , 5007);
				storyItems.Add(storyItemC);
				StoryItem storyItemD =  Main.GetStoryManager().CreateStoryItem( 15 , true , 5008);
				storyItems.Add(storyItemD);
				break;
			case 2:
				StoryItem storyItemA1 =  Main.GetStoryManager().CreateStoryItem( 201 , false , 5009);
				storyItems.Add(storyItemA1);
				StoryItem storyItemB1 =  Main.GetStoryManager().CreateStoryItem( 301 , false , 5010);
				storyItems.Add(storyItemB1);
				StoryItem storyItemC2 =  Main.GetStoryManager().CreateStoryItem( 26 , true , 5011);
				storyItems.Add(storyItemC2);
				break;
			case 3:

				StoryItem storyItemB2 =  Main.GetStoryManager().CreateStoryItem( 301 , false , 5012);
				storyItems.Add(storyItemB2);
				StoryItem storyItemD2 =  Main.GetStoryManager().CreateStoryItem( 36 , true , 5013);
				storyItems.Add(storyItemD2);
				break;

			case 4:
				StoryItem storyItem5 =  Main.GetStoryManager().CreateStoryItem( 500 , false , 5014);
				storyItems.Add(storyItem5);

				StoryItem storyItem6 =  Main.GetStoryManager().CreateStoryItem( 50 , true , 5015);
				storyItems.Add(storyItem6);
				break;
			}

			Main.GetNotificationManager().SendNotification( "OpenStoryView" , storyItems , _storyFinishHander);



		}

		private void StoryFinish()
		{
			Main.GetSelfTeamManager().tapUI = false;
			Main.GetGameManager().isPause = false;
			Main.GetEntityManager().StartOthersAnimationWithoutEntity(null);
			Main.GetNotificationManager().SendNotification("BossWarning");
		}

		private void ShowRoundEnemy()
		{
			// The displayed wave number is 1-based.
			Main.GetNotificationManager().SendNotification("SetBoValue" , roundNumber + 1 , totalRoundNumber );

			RoundModel rm = _roundModel;
			 
			_enemyTotalCount = _roundModel.enemyList.Count;
			for(int i = 0 ; i < _enemyTotalCount ; i++)
			{
				EnemyModel enemyModel = rm.enemyList[i];
				EntityModel entityModel = new EntityModel();
				entityModel.id = Main.GetEntityManager().CreateID();
				 

				// birthPositionY is a percentage from top to bottom; for example, 25 with topY 4
				// and downY -4 gives 2. The x position is birthPositionDeltaX left of topX.
				float startY = Mathf.Lerp(_topY , _downY , enemyModel.birthPositionY / 100.0f);
				entityModel.position = new Vector3(_topX - enemyModel.birthPositionDeltaX, startY , 0);
				EnemyLevelPropertyConfig config = EnemyLevelPropertyConfig.GetConfig(enemyModel.enemyType);
				entityModel.path = config.path;
				entityModel.delayTime = enemyModel.birthTime;
				EnemyEntity enemyEntity = Main.GetEntityManager().OnSpawn<EnemyEntity>(entityModel);
				enemyEntity.jingshi = enemyModel.jingshi;
				enemyEntity.type = enemyModel.enemyType;
				enemyEntity.round = roundNumber;
				// EnemyTeamManager routes this back to AddEnemy on the manager stored for
				// enemyEntity.round.
				Main.GetEnemyTeamManager().AddEnemy(enemyEntity);
			}
			Main.GetNotificationManager().SendNotification("HideNextSpawnBtn");
		}

		public void AddEnemy( CharacterEntity enemy )
		{
			enemyList.Add(enemy);
			if(! enemy.characterInfo.canBeAttack )
			{
				_enemyTotalCount--;
			}
		}

		public void RemoveEnemy(CharacterEntity enemy , int currentRound )
		{
			if(enemyList.Contains( enemy ))
			{
				enemyList.Remove(enemy);
			}
			 
			// The list removal above always happens, but follow-up logic stops here when the fight
			// is over. It also stops once a wave after roundNumber + 1 has been shown.
			// currentRound equals roundNumber + 1 while this wave is the newest.
			if(!Main.isFighting)
			{
				return; 
			}
			if(currentRound > roundNumber + 1)
			{
				return;
			}

			// On the last wave, clearing every enemy starts CheckFinish instead of any further
			// spawning.
			if(roundNumber + 1 == totalRoundNumber )
			{
				if(enemyList.Count == 0)
				{
					Main.GetInstance().StartCoroutine(CheckFinish());
				}
				return;
			}

			// For example, 8 attackable enemies with 2 left gives 0.25, which shows the next-wave
			// button.
			float percent = (float)enemyList.Count / (float)_enemyTotalCount;
			if( percent <= 0.25f && !_isShopNextBtn)
			{
				Main.GetNotificationManager ().SendNotification ("ShowNextSpawnBtn");
				_isShopNextBtn = true;
			}

			if (LevelManager.currentFightLevel == 1 && roundNumber == 0 && enemyList.Count == 0 && !Main.GetNewTeachManager().IsPass(NewTeachType.Teach_7)) {
				Main.GetInstance ().StartCoroutine (NewTeach7Cor ());
			}
			   
			 
			// Started on every death; SpawnCor asks for the next wave only if the list is still
			// empty 2 seconds later.
			Main.GetInstance().StartCoroutine(SpawnCor());
			 
		}

		/// <summary>
		/// Runs once level 1's first wave is cleared. It waits one unpaused second, quitting if the
		/// fight ends, then pauses and opens the switch-career tutorial.
		/// </summary>
		IEnumerator NewTeach7Cor()
		{
			
			float tick = 0;
			while (tick < 1f) {
				if (Main.GetGameManager ().isPause) {
					yield return null;
				} else {
					if (!Main.isFighting) {
						yield break;
					}
					tick += Time.deltaTime;
					yield return null;
				} 
			}
			if (!Main.isFighting) {
				yield break;
			}

			Main.GetGameManager ().isPause = true;
			Main.GetEntityManager ().StopOthersAnimationWithoutEntity (null);
			Main.GetNotificationManager ().SendNotification ("OpenSwitchCareerNewTeachView");

		}

		/// <summary>
		/// After one second, stops player AI and awards stars from crystal HP: above 99% gives 3,
		/// above 50% gives 2, above 0 gives 1. For example, 60/100 gives 2. At 0 HP no star is set,
		/// but the win view still opens.
		/// </summary>
		IEnumerator CheckFinish()
		{
			yield return new WaitForSeconds( 1 );
			if(totalRoundNumber - 1 != roundNumber )
			{
				yield break ;
			}
			Main.GetSelfTeamManager ().StopAI ();

			Main.GetSelfTeamManager().tapUI = true;
			float percent = (float)Main.GetSelfTeamManager().shuijingEntity.fightData.hp / (float)Main.GetSelfTeamManager().shuijingEntity.fightData.maxHP ;
			if( percent > 0.99f )
			{
				  
				Main.GetGameManager().levelManager.SetLevelStar(LevelManager.currentFightLevel , 3);
			}
			else if( percent > 0.5f) 
			{
				Main.GetGameManager().levelManager.SetLevelStar(LevelManager.currentFightLevel , 2 );
			}
			else if( percent > 0.0f )
			{
				Main.GetGameManager().levelManager.SetLevelStar( LevelManager.currentFightLevel , 1 );
			}
				Main.GetNotificationManager().SendNotification("OpenWinView");
				// Advances only when the current level is one past diffLevelDic's value for the
				// current difficulty.
				if(LevelManager.diffLevelDic[LevelManager.difficulty] + 1 == LevelManager.currentFightLevel )
				{
					Main.GetGameManager().ToNextLevel();
				}
				
			Main.GetNotificationManager().SendNotification("RefreshGameView");
		}

		IEnumerator SpawnCor()
		{
			yield return new WaitForSeconds( 2);
			if(enemyList.Count == 0)
			{
				// Spawn ignores this when a later wave is already shown; otherwise it restarts a
				// 4-second delayed spawn.
				Main.GetEnemyTeamManager ().Spawn(roundNumber);
			}
			 
		}

		 


	}

}
