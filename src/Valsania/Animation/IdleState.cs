/*
 * Idle state. It only sets its stateType; Enter behaves exactly as in BaseState.
 */
using Valsania.Entity;

namespace Valsania.Animation
{
    public class IdleState : BaseState
    {
        public IdleState()
        {
            stateType = StateType.IdleState;
        }

        public override void Enter(string animationName)
        {
            base.Enter(animationName);
        }
    }
}
