/*
 * Skill event data for a chain-lightning style attack. It sets how many targets to lock, which
 * TargetType, whether the player is included, how targets are found and ordered, the interval
 * between strikes, effect and hit-effect placement, a search radius and on-hit buffs.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    public class LightingSkillEventModel : BaseSkillEventModel
    {
        //技能特效
        public string effect;
        public int socket;

        //锁定几个角色
        public int targetNumber;
        //锁定target or enemy
        public TargetType targetType;
        //是否包含自己 默认不包含
        public bool containPlayer;
        /// <summary>
        /// Chooses the target search method, separate from lightOrderType, which orders the
        /// strikes.
        /// </summary>
        public FindTargetWay findTargetWay;
        //闪电击中对象的顺序标记
        public LightOrderType lightOrderType;
        //闪电攻击间隔
        public float attackIntervel;
        public float effectDuration;

        public string beatEffect;

        public int beatEffectSocket;

        /// <summary>
        /// Defaults to 100 while every other numeric field defaults to 0.
        /// </summary>
        public float radius = 100;

        public List<BuffRateInfo> hitBuffList = new List<BuffRateInfo>();
    }
}
