/*
 * Knockback and hit-effect data reused by many skill events. BeatenModel groups PVP knock rates,
 * push distances and direction, breakup duration and speed, an attract percent, and flight time
 * and speed. BeatenEffectModel names the effect and socket shown on a struck target.
 */
using UnityEngine;

namespace Horizon.Model
{
    [System.Serializable]
    public class BeatenModel {
        //被击退几率
        public float beatenRatePVP;
        //被击飞几率
        public float beatenBackRatePVP;
        //被击落几率
        public float beatenDownRatePVP;
        //施法者攻击施加的推动位移
        public float backDistancePVP;
        /// <summary>
        /// Caps the push set by backDistancePVP. backDirectionPVP sets its direction.
        /// </summary>
        public float maxBackDistancePVP;
        public float backDirectionPVP;

        //受击失神
        public float breakupDuration;
        public float breakupSpeed;
    
        //吸取时间
        public float attractPercent;
        //被击飞的飞行时间
        public float backDuration;
        //被击飞的飞行距离
        public float backSpeed;
    }
    public class BeatenEffectModel {
        public string effectName;
        public int socketID;
    }
}
