/*
 * One round of a level: its enemy list and the time before the next button shows (30 by default).
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    [System.Serializable]
    public class  RoundModel
    {
        public List<EnemyModel> enemyList = new List<EnemyModel>();
        public float showNextBtnTime = 30f;
    }
}
