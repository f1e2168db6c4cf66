using Valsania.Entity;
using UnityEngine;

namespace Valsania.Animation
{
    public class BeatenState : BaseState
    {
        private const float _backDuration = 0.2f;
        private float _tick;
        private float _length;

        public BeatenState()
        {
            stateType = StateType.BeatenState;
        }

        public override void Enter(string animationName)
        {
            base.Enter(animationName);
            _tick = 0;
            // Reads the clip length from layer 0 right after the trigger, which may still be the
            // previous clip.
            _length = entity.animator.GetCurrentAnimatorClipInfo(0)[0].clip.length;
        }

        public override void Update()
        {
            base.Update();
            // Switches state once the clip length has passed; Switch is called every frame after
            // that until the state changes.
            if (_length < _tick)
            {
                entity.stateController.Switch();
            }
            _tick += Time.deltaTime;
        }
    }
}
