/*
 * Animation state that counts the time since Enter and calls Switch on the entity's state
 * controller once the current clip's length has passed.
 */
using UnityEngine;
using Valsania.Entity;


namespace Valsania.Animation
{
    /// <summary>
    /// 入场动画动作
    /// </summary>
    public class RuChangState : BaseState
    {
        private float _tick;

        public RuChangState()
        {
            stateType = StateType.RuChangState;
        }

        public override void Enter(string animationName)
        {
            base.Enter(animationName);
            _tick = 0;
        }

        public override void Update()
        {
            base.Update();
            // Reads the first clip on layer 0, which throws if nothing plays there. The check runs
            // before _tick grows, so the switch lands one frame after the clip length is exceeded.
            if (entity.animator.GetCurrentAnimatorClipInfo(0)[0].clip.length < _tick)
            {
                entity.stateController.Switch();
            }
            _tick += Time.deltaTime;
        }
        
    }
}
