/*
 * Hit-reaction state. It times its own clip and asks the entity's state controller to switch once
 * that clip has played through.
 */
using Valsania.Entity;
using UnityEngine;

namespace Valsania.Animation
{
    public class BeatenState : BaseState
    {
        private const float _backDuration = 0.2f;
        private float _tick;
        private float _length;
        private bool _lengthRead;

        public BeatenState()
        {
            stateType = StateType.BeatenState;
        }

        public override void Enter(string animationName)
        {
            base.Enter(animationName);
            _tick = 0;
            // The clip length is read from layer 0 on the first Update, once the animator has
            // processed the trigger.
            _lengthRead = false;
        }

        public override void Update()
        {
            base.Update();
            if (!_lengthRead)
            {
                // While layer 0 is mid-transition, the clip the trigger started is the next one,
                // so that clip's length is used instead of the outgoing one.
                var clips = entity.animator.IsInTransition(0)
                    ? entity.animator.GetNextAnimatorClipInfo(0)
                    : entity.animator.GetCurrentAnimatorClipInfo(0);
                _length = clips[0].clip.length;
                _lengthRead = true;
            }
            // The check runs before tick advances. For example, a 0.5 s clip switches on the first
            // frame after more than 0.5 s of deltaTime has accumulated.
            if (_length < _tick)
            {
                entity.stateController.Switch();
            }
            _tick += Time.deltaTime;
        }
    }
}
