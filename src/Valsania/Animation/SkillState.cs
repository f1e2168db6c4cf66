/*
 * Animation state tagged SkillState. Entering it runs the base entry for the named animation and
 * then resets its elapsed-time counter to zero.
 */
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Animation
{
    /// <summary>
    /// 技能释放动画动作
    /// </summary>
    public class SkillState : BaseState
    {
        private float _tick;

        public SkillState()
        {
            stateType = StateType.SkillState;
        }

        public override void Enter(string animationName)
        {
            base.Enter(animationName);
            _tick = 0;
        }

    }
}
