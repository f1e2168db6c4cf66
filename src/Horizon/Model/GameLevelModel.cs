/*
 * Unity component holding a serialized list of levels. On Start it walks every round of every
 * level and rewrites each enemy whose type is 1000 to type 0, so code reading these lists
 * afterwards sees 0 instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Horizon.Model
{
    [Serializable]
    public class GameLevelModel : MonoBehaviour
    {
        public List<LevelModel> levelModelList = new List<LevelModel>();

        public GameLevelModel()
        {

        }

        public void Start()
        {
            for (int i = 0; i < levelModelList.Count; i++)
            {
                for (int j = 0; j < levelModelList[i].roundList.Count; j++)
                {
                    List<EnemyModel> enemyList = levelModelList[i].roundList[j].enemyList;
                    for (int k = 0; k < enemyList.Count; k++)
                    {
                        // Only the exact value 1000 is changed, and the change is made in place on
                        // the EnemyModel objects held by the lists.
                        if (enemyList[k].enemyType == 1000)
                        {
                            enemyList[k].enemyType = 0;
                        }
                    }
                }
            }
        }
    }
}
