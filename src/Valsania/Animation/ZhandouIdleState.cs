/*
 * Animation state that only tags itself as ZhandouIdleState and passes Enter on to the base class
 * with the given animation name.
 */
using UnityEngine;
using Valsania.Entity;


namespace Valsania.Animation
{
    /// <summary>
    /// 战斗待机动画
    /// </summary>
    public class ZhandouIdleState : BaseState
    {

        public ZhandouIdleState()
        {
            stateType = StateType.ZhandouIdleState;
        }

        public override void Enter(string animationName)
        {
            base.Enter(animationName);
        }
        
    }
}
