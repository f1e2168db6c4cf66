/*
 * Keeps a registry of talent nodes keyed by TalentType, built by reflection, and produces random
 * talent-stone drops. OnInit creates one node per BaseTalentNode subtype and fills talentMap and
 * originalTalentMap, and GetNode adds missing nodes on demand by class name. Deal sends effect
 * data to a node only when its level is above zero. The drop methods pick talents whose stone
 * count for a level is still below BaseTalentNode.needStoneType and record each pick through
 * CoinManager.SetTalentStone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Valsania.Talent;
using Horizon.Model;
using CharacterType = Valsania.Manager.AwakeCharacterType;

namespace Valsania.Manager
{
	public class TalentManager
	{
		public int controlShieldPercent;
		public Dictionary<TalentType,BaseTalentNode> talentMap = new Dictionary<TalentType,BaseTalentNode> ();
		/// <summary>
		/// Drop picks its result from the keys of this map.
		/// </summary>
		public Dictionary<int,List<BaseTalentNode>> talentTypeMap = new Dictionary<int, List<BaseTalentNode>> ();
		public List<BaseTalentNode> originalTalentMap= new List<BaseTalentNode>();

		public int controlFlyBuffId = 20114;
		public int controlShieldBuffId = 10025;
		public int xunhuaPercent = 10;

		/// <summary>
		/// Dictionary.Add throws on a repeated key, so each subtype must report a distinct
		/// talentType and OnInit may run only once.
		/// </summary>
		public void OnInit ()
		{
			Type[] types =  DirectorRuntimeHelper.GetAllSubTypes (typeof(BaseTalentNode));
			for(int i= 0;i< types.Length;i++)
			{
				object o=	types [i].Assembly.CreateInstance (types [i].FullName);
				BaseTalentNode node=o as BaseTalentNode;
				node.OnInit ();
				talentMap.Add (node.talentType, node);
				originalTalentMap.Add (node);
			}
		}

		/// <summary>
		/// Returns true when talentMap is empty.
		/// </summary>
		public bool IsAllMaxLevel()
		{
			foreach (TalentType type in talentMap.Keys) {
				if (!talentMap [type].IsMaxLevel ())
					return false;
			}
			return true;
		}

		/// <summary>
		/// A node created here is initialised and registered in both collections, as in OnInit, so
		/// later lookups return that same instance.
		/// </summary>
		public BaseTalentNode GetNode (TalentType tType)
		{
			if (!talentMap.ContainsKey (tType)) {
				BaseTalentNode node = CreateTalentNode (tType);
				node.OnInit ();
				talentMap.Add (tType, node);
				originalTalentMap.Add (node);
				return node;
			}
			return talentMap [tType];
		}

		/// <summary>
		/// Returns false without calling the node when the type is unregistered or the node is at
		/// level 0. Otherwise it wraps data in a fresh TalentModel and returns the node's own
		/// result.
		/// </summary>
		public bool Deal (TalentType tType,params object[] data)
		{
			if(talentMap.ContainsKey(tType))
			{
				if(talentMap[tType].talentLevel == 0)
				{
					return false;
				}
				TalentModel model = new TalentModel ();
				model.data=data;
				return talentMap[tType].Deal (model);
			}
			return false;
		}

		//返回tType
		public int Drop()
		{
			// Reads the manager returned by Main.GetTalentManager, which need not be this
			// instance. Returns -1 when that map is empty. Otherwise the exclusive upper bound of
			// Random.Range gives an index from 0 to count-1, for example 0 to 2 for three keys.
			int count = Main.GetTalentManager ().talentTypeMap.Count;
			if (count == 0) return -1;
			List<int> keys = new List<int> (Main.GetTalentManager ().talentTypeMap.Keys);
			int index = UnityEngine.Random.Range (0, count);
			int key = keys [index];
			return key;
		}

		/// <summary>
		/// Makes five independent rolls. A roll adds nothing when no level has a candidate, so the
		/// list can be shorter than five. Each pick goes to SetTalentStone before the next roll
		/// reads the stone map.
		/// </summary>
		public List<DropTalentItem> DropItemList()
		{
			List<DropTalentItem> list = new List<DropTalentItem> ();
			List<BaseTalentNode> tempList= new List<BaseTalentNode> ();
			for (int i = 0; i < 5; i++) {
				tempList.Clear ();
				// Tries levels 1, 2 and 3 in that order and stops at the first level that has any
				// candidate, so a lower level wins whenever one is available.
				for (int j = 1; j < 4; j++) {
					tempList.AddRange (talentMap.Values);
					if (tempList.Count >0) {
						// Walks backwards so that RemoveAt does not shift entries not yet visited.
						// A node stays only if its talentLevel is at most j and its stone count
						// for j is below needStoneType[j]. For example, a node at level 2 is
						// removed at j=1 but can be chosen at j=2.
						for (int index = tempList.Count - 1; index >= 0; index--) {
							if (tempList [index].talentLevel > j) {
								tempList.RemoveAt (index);
							} else if (CoinManager.GetInstance ().talentStoneCoinMap [tempList [index].talentType] [j] >= BaseTalentNode.needStoneType [j]) {
								tempList.RemoveAt (index);
							}
						}
					}
					if (tempList.Count >0) {
						int id = UnityEngine.Random.Range (0, tempList.Count);
						DropTalentItem item = new DropTalentItem ();
						item.talentType = (int)tempList [id].talentType;
						item.talentLevel = j;
						list.Add (item);
						CoinManager.GetInstance ().SetTalentStone ((TalentType)item.talentType, item.talentLevel, 1);
						tempList.Clear ();
						break;
					}
					tempList.Clear ();
				}
			}
			return list;
		}

		/// <summary>
		/// Single-roll form of DropItemList with the same filtering and stone update. Returns null
		/// when no level from 1 to 3 has a candidate.
		/// </summary>
		public DropTalentItem DropTalentItem()
		{
			List<BaseTalentNode> tempList= new List<BaseTalentNode> ();

			for (int j = 1; j < 4; j++) {
				tempList.AddRange (talentMap.Values);
				if (tempList.Count >0) {
                    for (int index = tempList.Count - 1; index >= 0; index--) {
                        if (tempList[index].talentLevel > j)
                        {
                            tempList.RemoveAt(index);
                        }
                        else if (CoinManager.GetInstance().talentStoneCoinMap[tempList[index].talentType][j] >= BaseTalentNode.needStoneType[j])
                        {
                            tempList.RemoveAt(index);
                        }
                    }
				}
				if (tempList.Count >0)
                {
					int id = UnityEngine.Random.Range (0, tempList.Count); 
					DropTalentItem item = new DropTalentItem ();
					item.talentType = (int)tempList [id].talentType;
					item.talentLevel = j;
                    CoinManager.GetInstance().SetTalentStone((TalentType)item.talentType, item.talentLevel, 1);
					tempList.Clear ();
					return item;
				}
				tempList.Clear ();
			}
			return null;
		}

		/// <summary>
		/// A characterType with no case here returns false.
		/// </summary>
		public bool Deal(int characterType,object[] data)
		{
			switch (characterType) {
			case CharacterType.JS_WUSHUANG:
				return Deal (TalentType.JSAwakeTalent, data);
            case CharacterType.DLZ_WUSHUANG:
                return Deal(TalentType.DLZAwakeTalent, data);
            case CharacterType.FLZ_WUSHUANG:
                return Deal(TalentType.FLZSAwakeTalent, data);
            case CharacterType.GS_WUSHUANG:
                return Deal(TalentType.GSAwakeTalent, data);
            case CharacterType.QS_WUSHUANG:
                return Deal(TalentType.QSAwakeTalent, data);
            case CharacterType.BMFS_WUSHUANG:
                return Deal(TalentType.BMFSAwakeTalent, data);
            case CharacterType.ZHS_WUSHUANG:
                return Deal(TalentType.ZHSAwakeTalent, data);
            case CharacterType.LR_WUSHUANG:
                return Deal(TalentType.LRAwakeTalent, data);
            case CharacterType.YGWL_WUSHUANG:
                return Deal(TalentType.YGWLAwakeTalent, data);
            case CharacterType.LQS_WUSHUANG:
                return Deal(TalentType.LQSAwakeTalent, data);
            case CharacterType.QLFS_WUSHUANG:
                return Deal(TalentType.QLFSAwakeTalent, data);
            }
			return false;
		}


		BaseTalentNode CreateTalentNode (TalentType talentType)
		{
			// The class name must be "Valsania.Talent." plus the enum name; Type.GetType returns
			// null if no such type is found, and then type.Assembly throws before the null check
			// below.
			Type type=Type.GetType("Valsania.Talent." + talentType.ToString());
			object o=	type.Assembly.CreateInstance ("Valsania.Talent." + talentType.ToString());
			// Logs the talent name and returns null when no instance could be created.
			if (o == null) {
				Debug.LogError ("o is null : " + talentType.ToString ());
				return null;
				
			}
			// The as cast yields null when the class does not derive from BaseTalentNode.
			BaseTalentNode node=o as BaseTalentNode;
			return node;
		}
	}
}
