/*
 * Skill event data for a projectile: prefab name, speed and launch socket, drink-blood percent, an
 * optional area burst, target-count rules, a damage percent (default 1), an explosion effect,
 * on-hit buffs and a hit effect.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    public class MissileSkillEventModel: BaseSkillEventModel {
        public string missileName;
        public float speed;
        public int socketID;

        public float drinkBloodPercent;
        /// <summary>
        /// When set, radius gives the burst size used together with hitAmountInfo.
        /// </summary>
        public bool isArea;
        public float radius;
        public HitAmountsInfo hitAmountInfo = new HitAmountsInfo();
        public float percent = 1;
        public string boomEffect;

        public List<BuffRateInfo> hitBuffIDList = new List<BuffRateInfo>();
        public BeatenEffectModel beatenEffectInfo = new BeatenEffectModel();
    }
}
