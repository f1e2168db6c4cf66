/*
 * Keeps the player's coins, stars, per-character medals and per-level talent stones in memory and
 * mirrors most of them into PlayerPrefs. A lazily created singleton loads the saved values in its
 * constructor. After that, each change is written back immediately. AddCoin also sends refresh
 * notifications for jingshi and keeps a running zuanshi total. Medal drops are throttled by a
 * saved timestamp and a wait that depends on difficulty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace Valsania.Manager
{
	public class CoinManager
	{

		public Dictionary< CoinType , int > coinDic = new  Dictionary< CoinType , int >();

		public Dictionary< TalentType , Dictionary< int , int > > talentStoneCoinMap = new Dictionary<TalentType, Dictionary<int, int>> ();

		/// <summary>
		/// Sum of every zuanshi amount passed to AddCoin, saved under "zuanshi_total" and reported
		/// as a score.
		/// </summary>
		public int zuanshi_total = 0;

		private static  CoinManager _instance  ;
		public int totalStars = 0;
		public  Dictionary< XunzhangType , int > xunzhangCoinMap = new Dictionary<XunzhangType , int>();
		private CoinManager ()
		{
			// These defaults survive only when nothing is saved. SetLocal never saves jingshi, so
			// it restarts at 0 whenever the singleton is built.
			coinDic.Add( CoinType.jingshi , 0 );
			coinDic.Add( CoinType.zuanshi , 100 );
			coinDic.Add( CoinType.jinbi , 100 );
	
			if (PlayerPrefs.HasKey (CoinType.jinbi.ToString ())) {
				int value = PlayerPrefs.GetInt (CoinType.jinbi.ToString ());
				SetCoin (CoinType.jinbi , value );
			}
			if (PlayerPrefs.HasKey (CoinType.zuanshi.ToString ())) {
				int value = PlayerPrefs.GetInt (CoinType.zuanshi.ToString ());
				SetCoin (CoinType.zuanshi , value );
			}

		 

			// SetXunzhang adds to a fresh zero entry, so each loaded value ends up exact. Absent
			// keys still get a 0 entry, which UseXunzhang's direct lookup relies on.
			foreach (int temp in Enum.GetValues(typeof(XunzhangType)))
			{
				string key = "Xunzhang_" + temp;
				if(PlayerPrefs.HasKey(key))
				{
					int value =  PlayerPrefs.GetInt( key ) ;
					SetXunzhang( (XunzhangType)temp , value );
				}
				else
				{
					SetXunzhang((XunzhangType)temp , 0);
				}
			}
		 

			// The same load-by-adding pattern covers the first 22 TalentType values at levels 1 to
			// 3. Each loaded pair is also written straight back to PlayerPrefs.
			for(int type = 0 ; type < 22 ; type++)
			{
				for(int level = 1; level <= 3 ; level ++ )
				{
					string key = "Talent_" + ( ( TalentType ) type ).ToString() + "_" + level;
					if(PlayerPrefs.HasKey(key))
					{
						int value =  PlayerPrefs.GetInt( key ) ;
						SetTalentStone( (TalentType)type , level , value );
					}
					else
					{
						SetTalentStone( (TalentType)type , level , 0);
					}
				}
				
			}

			string keyTotalStar = "totalstar" ;
			if(PlayerPrefs.HasKey(keyTotalStar))
			{
				totalStars = PlayerPrefs.GetInt(keyTotalStar) ;
			}

			string key2 = "zuanshi_total" ;
			if(PlayerPrefs.HasKey(key2))
			{
				zuanshi_total = PlayerPrefs.GetInt(key2) ;
			}
			else
			{
                PlayerPrefs.SetInt("zuanshi_total" , 0);
			}

		}
		public static CoinManager GetInstance()
		{
			if(_instance == null)
			{
				_instance = new CoinManager();
			}

			return _instance;
		}

		public void SetCoin(CoinType coinType , int number)
		{
			coinDic[coinType] = number;

			SetLocal(coinType);
		}

		/// <summary>
		/// A negative number subtracts, with no floor check. For zuanshi, adding 50 to a total of
		/// 200 saves and reports 250.
		/// </summary>
		public void AddCoin( CoinType coinType , int number )
		{
			
			
			coinDic[coinType] += number;

			if(coinType == CoinType.jingshi)
			{
				Main.GetNotificationManager().SendNotification("SwitchCareerResetContent");
				Main.GetNotificationManager().SendNotification("SwitchZhujueResetContent");
				Main.GetNotificationManager().SendNotification("SetShuijingSkillContent");

			}else if (coinType == CoinType.zuanshi) {
				zuanshi_total += number;
                PlayerPrefs.SetInt("zuanshi_total", zuanshi_total);
				IOSGameCenterManager.GetInstance().ReportScore ("zuanshi_count" , zuanshi_total);
			}
			SetLocal (coinType);

		}

		 

		public int GetCoin( CoinType coinType )
		{
			return coinDic[coinType];
		}

		/// <summary>
		/// Deducts only when the balance covers number; for example, 30 held and 50 asked returns
		/// false and leaves 30.
		/// </summary>
		public bool UseCoin(CoinType coinType , int number )
		{
			if(coinDic[coinType] >= number )
			{
				
				coinDic[coinType] -=number;
				SetLocal (coinType);
				return true;
			}
			return false ;
		}

		public void AddStar(int star)
		{
			totalStars += star;
            PlayerPrefs.SetInt("totalstar" , totalStars );
		}

		/// <summary>
		/// Subtracts without consulting IsStarEnough.
		/// </summary>
		public void UseStar(int star)
		{
			totalStars -= star;
            PlayerPrefs.SetInt("totalstar" , totalStars );
		}

        public bool IsStarEnough(int star) {
            return totalStars >= star;
        }

		/// <summary>
		/// Despite its name, this adds count to the stored amount and saves the sum, creating
		/// missing type or level entries at 0.
		/// </summary>
		public void SetTalentStone( TalentType talentType , int level , int count)
		{
			if(! talentStoneCoinMap.ContainsKey(talentType))
			{
				talentStoneCoinMap.Add(talentType , new Dictionary<int , int>() );

			}
			Dictionary<int , int> diciontary = talentStoneCoinMap[ talentType ];
			if (!diciontary.ContainsKey (level)) {
				diciontary.Add (level, 0);
			} 
			diciontary [level] += count;
			string key = "Talent_" + talentType.ToString () + "_" + level;
            PlayerPrefs.SetInt(key, diciontary[level] );
		}

		/// <summary>
		/// Also additive. The total is saved under "Xunzhang_" plus the enum's integer value.
		/// </summary>
		public void SetXunzhang(XunzhangType xunzhangType , int count)
		{
			if(!xunzhangCoinMap.ContainsKey(xunzhangType))
			{
				xunzhangCoinMap.Add( xunzhangType , 0);
			}

			xunzhangCoinMap[xunzhangType] += count;

			string key  = "Xunzhang_" + (int) xunzhangType;

            PlayerPrefs.SetInt(key, xunzhangCoinMap[xunzhangType]);
		}

		public int GetXunzhang( XunzhangType xunzhangType )
		{
			if(!xunzhangCoinMap.ContainsKey(xunzhangType))
			{
				return 0 ;
			}


			return xunzhangCoinMap[xunzhangType];
		}

		/// <summary>
		/// return -1 if no draw xunzhang
		/// </summary>
		/// <returns>The xunzhang.</returns>
		public int DropXunzhang ()
		{
			// The returned character id doubles as the XunzhangType that receives one medal.
			int type = Main.GetGameManager().characterLevelManager.GetRandomLevelNotMaxType();
			if(type == -1)
			{
				return -1;
			}
			SetXunzhang((XunzhangType)type, 1);

			return type;
		}


		/// <summary>
		/// Does nothing when the held count is below count; otherwise SetXunzhang subtracts it.
		/// </summary>
		public void UseXunzhang( XunzhangType xunzhangType , int count )
		{
			if(xunzhangCoinMap[xunzhangType] >= count )
			{
				SetXunzhang( xunzhangType , (-count) );
			}
		}
		/// <summary>
		/// -1 means the talent type has no entry; 0 means only the level is missing.
		/// </summary>
		public int GetTalentStone(TalentType talentType , int type)
		{
			if(!talentStoneCoinMap.ContainsKey(talentType))
			{
				return -1;
			}

			Dictionary<int , int> diciontary = talentStoneCoinMap[ talentType ];
			if(! diciontary.ContainsKey(type))
			{
				
				return 0;
			}
			return diciontary[type];
		}

		public void SetDropXunzhangTime()
		{
			Debug.LogError("SetDropXunzhangTime Now : " + DateTime.Now.ToString() );

			// Stored as a ticks string because PlayerPrefs has no long setter; GetDropXunzhangTime
			// parses it back.
			PlayerPrefs.SetString("XunzhangTime" ,DateTime.Now.Ticks.ToString() );
		}

		/// <summary>
		/// Candidates have an unlock level below diffLevelDic[0] and a level below their max. Five
		/// are then drawn at random with repetition, so a single candidate appears five times. No
		/// candidates gives an empty list.
		/// </summary>
		public List<int> CanBayXunzhang()
		{
			List<int> characters = new List<int>() ;
			List<int> characters_ret = new List<int>() ;
			foreach(XunzhangType xunzhangType in xunzhangCoinMap.Keys)
			{
				CharacterInfoConfig config = CharacterInfoConfig.GetCharacterInfoConfig((int)xunzhangType);
				if (config.unlockLevel >= LevelManager.diffLevelDic [0]) {
					continue;
				}
				int level = Main.GetGameManager().GetLevel((int)xunzhangType);

				int maxLevel = CharacterLevelPropertyConfig.characterPropertyDic[(int)xunzhangType].Count;

				if(maxLevel > level )
				{
					characters.Add((int)xunzhangType);
				}
			}
			if (characters.Count == 0) {
				return characters_ret;

			}
			for (int i = 0; i < 5; i++) {
				int idx = UnityEngine.Random.Range (0, characters.Count);
				int  versy = characters [idx];
				characters_ret.Add (versy);
			}

			return characters_ret;
		}

		/// <summary>
		/// Returns true when no time is saved. Otherwise the minutes since the saved tick must
		/// exceed 5, 3 or 1 for difficulty 0, 1 or 2, and 0 for any other. For example, difficulty
		/// 1 with a drop 2 minutes ago returns false.
		/// </summary>
		public bool CanDropXunzhang()
		{
			long time = GetDropXunzhangTime() ;
			if(time == -1)
			{
				return true;
			}
			long tick =  DateTime.Now.Ticks;
			TimeSpan toNow = new TimeSpan (tick);
			TimeSpan lastTime = new TimeSpan (time);
			float WAIT_TIME = 0;
			switch (LevelManager.difficulty) {
			case 0:
				WAIT_TIME = 5;
				break;
			case 1:
				WAIT_TIME = 3;
				break;
			case 2:
				WAIT_TIME = 1;
				break;
			}
		 

			double mineutes = (toNow - lastTime).TotalMinutes;

			if(mineutes > WAIT_TIME)
			{
				
				return true;
			}

			return false;
		}

		public  long GetDropXunzhangTime()
		{
			if(PlayerPrefs.HasKey("XunzhangTime"))
			{
				return long.Parse( PlayerPrefs.GetString("XunzhangTime") );
			}

			return -1 ;
		}
		 


		/// <summary>
		/// Only jinbi and zuanshi are persisted; other coin types live in memory only.
		/// </summary>
		private void SetLocal(CoinType coinType)
		{
			switch (coinType) {
			case CoinType.jinbi:
				PlayerPrefs.SetInt (coinType.ToString() , coinDic[coinType]);
				break;
			case CoinType.zuanshi:
				PlayerPrefs.SetInt (coinType.ToString() , coinDic[coinType]);
				break;
			};

		}


	}



		
}
