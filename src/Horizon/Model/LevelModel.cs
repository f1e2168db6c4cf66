/*
 * Serializable level definition. It holds the level ID, the starting jingshi, moneng and xinghun
 * awards with re-award percents, and the ordered list of its rounds.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    [System.Serializable]
    public class LevelModel
    {
        public int levelID;
        public int originalJingshi;
        public int awardMoneng ;
        public int awardXinghun;
        public float reawardMonengPercent;
        public float reawardXinghunPercent;
        public List<RoundModel> roundList = new List<Horizon.Model.RoundModel>();
    }
}
