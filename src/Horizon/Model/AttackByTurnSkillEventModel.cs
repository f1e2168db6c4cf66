/*
 * Skill event data for attacking targets one at a time. It holds effect socket, path and duration,
 * a missile path with its own delay, a separate delay, a hit percent, drink-blood rate and
 * percent, buffs and a hit effect.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    public class AttackByTurnSkillEventModel: BaseSkillEventModel {
        //范围内找能打的轮流攻击对象，一次射击一个目标
        public int effectSocket;
        public string effectPath;
        public float effectDuration;
        //云彩的位置
        public int socketId;
        public string missilePath;
        //云彩发复制爆炸闪电球
        public float missileDelayTime;
        //闪电延迟发
        public float delayTime;
        public float hitPercent;
        public float drinkBloodRate;
        public float drinkBloodPercent;
        public List<BuffRateInfo> buffList = new List<BuffRateInfo>();
        public BeatenEffectModel beatenEffectInfo = new BeatenEffectModel();
    }
}
