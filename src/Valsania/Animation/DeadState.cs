/*
 * Death state. After a delay it fades the entity's sprite alpha, then clears the entity once five
 * seconds of unstopped time have passed. The timer is frozen while the entity is stopped.
 */
using Valsania.Entity;
using UnityEngine;

namespace Valsania.Animation
{
    public class DeadState : BaseState
    {
        private float _length;
        private float _tick;
        private SpriteRenderer _render;
        private Color _currentColor;
        private bool _isFinish;
        private float _missTime = 1;

        public DeadState()
        {
            stateType = StateType.DeadState;
            _tick = 0;
            _length = 5;
        }

        public override void Enter(string animationName)
        {
            base.Enter(animationName);
            _length = 5;
            _tick = 0;
            // The renderer and its base colour are cached on the first Enter only. Later deaths
            // therefore fade from that first colour, not from whatever alpha was left behind.
            if (_render == null)
            {
                _render = entity.GetComponentInChildren<SpriteRenderer>();
                _currentColor = _render.material.GetColor("_Color");
            }
            _isFinish = false;
        }

        public override void Update()
        {
            base.Update();
            // Returning before tick advances pauses both the fade and the five-second clear.
            if (entity.isStop)
            {
                return;
            }
            _tick += Time.deltaTime;
            // After Clear has run, tick keeps counting but nothing else happens.
            if (_isFinish)
            {
                return;
            }
            if (_length < _tick)
            {
                _isFinish = true;
                entity.Clear();
            }
            else if (entity.characterInfo.missTime < _tick)
            {
                // With _missTime 1, alpha is (2 - tick) times the base alpha. At tick 1.5 that
                // gives half alpha, and it reaches zero at tick 2.
                float alpha = (_missTime - _tick + 1) * _currentColor.a;
                _render.material.SetColor("_Color", new Color(_currentColor.r, _currentColor.g, _currentColor.b, alpha));
            }
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
