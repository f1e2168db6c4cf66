/*
 * Move state. It only sets its stateType; Enter behaves exactly as in BaseState.
 */
using Valsania.Entity;

namespace Valsania.Animation
{
    public class MoveState : BaseState
    {
        public MoveState()
        {
            stateType = StateType.MoveState;
        }

        public override void Enter(string animationName)
        {
            base.Enter(animationName);
        }
    }
}
