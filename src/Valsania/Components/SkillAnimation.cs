/*
 * Plays one skill animation on a character and moves the character along x while it runs.
 * StartAnimation records the callback, resets the clock, triggers the animation and saves the
 * starting position. Each OnUpdate waits out any idle clip. It fires the callback once when the
 * state's normalized time reaches 1. Otherwise, unless skillObject is blocked or no move is
 * configured, it places the entity at the start position plus the curve-scaled distance, facing
 * the sprite's flip direction.
 */
using UnityEngine;
using GameEditor;
using Valsania.Entity;
using Horizon.Model;
using System;

namespace Valsania.Components
{
    public class SkillAnimation
    {
        public SkillObject skillObject;
        public Action animationFinishCallback;

        private SkillAnimationResourceModel _animationModel;
        private CharacterEntity _entity;
        private float _timeTemp = 0;
        private Vector3 _originalPosition;

        private bool _isBlocked;

        private float _duration;

        public void OnInit(SkillAnimationResourceModel animationModel, CharacterEntity entity)
        {
            _animationModel = animationModel;
            _entity = entity;

            _duration = _animationModel.length;
        }

        public void StartAnimation(Action callback)
        {
            animationFinishCallback = callback;

            _timeTemp = 0;

            _entity.AddAnimation(_animationModel.skillAnimationName, true);

            _entity.stateController.PlayAnimation(_animationModel.skillAnimationName, _animationModel.effectList);

            // Captured after the animation starts. All movement offsets are measured from this
            // point.
            _originalPosition = _entity.GetPosition();
        }

        public void OnUpdate(float deltaTime)
        {
            AnimatorClipInfo[] infos = _entity.animator.GetCurrentAnimatorClipInfo(0);
            if (infos.Length == 0)
            {
                return;
            }

            AnimatorClipInfo info = infos[0];
            // The clock does not advance while an idle clip plays, so time spent before the skill
            // clip takes over is not counted.
            if (info.clip.name.Contains("idle"))
            {
                return;
            }

            _timeTemp += deltaTime;

            AnimatorStateInfo infoState = _entity.animator.GetCurrentAnimatorStateInfo(0);
            // The first counted frame sets _timeTemp equal to deltaTime, so completion can only be
            // detected from the second counted frame on. Clearing the callback after invoking it
            // makes it fire once per StartAnimation.
            if (_timeTemp > deltaTime &&
                infoState.normalizedTime >= 1)
            {
                if (animationFinishCallback != null)
                {
                    _isBlocked = false;
                    animationFinishCallback();
                    animationFinishCallback = null;
                }
                return;
            }

            // skillObject must be assigned before updates reach here.
            if (skillObject.isBlocked)
            {
                return;
            }

            if (_animationModel.distance == 0 ||
                skillObject.needMove == false)
            {
                return;
            }

            // Example: length 0.5 and 0.25 seconds elapsed gives percent 0.5. With the default
            // linear curve and distance 2, that is 1 unit, toward -x when the sprite is flipped.
            float percent = _timeTemp / _animationModel.length;
            float currentDistance = _animationModel.curve.Evaluate(percent) * _animationModel.distance;
            
            Vector3 direction = new Vector3(1, 0, 0);
            if (_entity.spriteRenderer.flipX)
            {
                direction = new Vector3(-1, 0, 0);
            }

            Vector3 position = _originalPosition + direction * currentDistance;
            // Positions with x outside the open range -8..8 are not applied, so the entity stays
            // where the last in-range frame put it.
            if (position.x < 8f && position.x > -8f)
            {
                _entity.go.transform.position = position;
            }
        }

        public SkillAnimationResourceModel GetModel()
        {
            return _animationModel;
        }
    }
}
