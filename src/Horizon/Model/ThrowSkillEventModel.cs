/*
 * Skill event data for throwing an object from a socket. It covers the spawn box xmin..xmax,
 * ymin..ymax, per-axis motion curves over the flight, speed, a birth effect, the spawned enemy
 * lifetime, a damage value and a hit effect.
 */
using UnityEngine;

namespace Horizon.Model
{
    public class ThrowSkillEventModel : BaseSkillEventModel
    {
        public int socket;
        public string effect;
        public int targetType;
        //生成范围
        public float xmin;
        public float xmax;
        public float ymin;
        public float ymax;
        //移动动画变化
        public AnimationCurve curveX = AnimationCurve.Linear(0, 0, 1, 1);
        /// <summary>
        /// Unlike curveX and curveZ, which rise from 0 to 1, this default stays at 0 at both keys,
        /// so it yields zero until edited.
        /// </summary>
        public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 0);
        public AnimationCurve curveZ = AnimationCurve.Linear(0, 0, 1, 1);
        public float speed;
        //出生特效 默认为-1 就是上抛这个特效
        public int birthType = -1;
        public string birthEffect;

        //怪物的存活时间 默认永远
        public float enemy_duration = 10000000;

        //伤害类型  1-杀 2-普攻
        public float damage;

        public BeatenEffectModel beatenEffectModel = new BeatenEffectModel();
    }
}
