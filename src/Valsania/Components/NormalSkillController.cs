/*
 * Drives a normal attack combo for a player from pointer input and skill-finished events. A press
 * while Idle plays the first normal skill, and a press at any other time is remembered. When a
 * skill finishes, the next skill in normalSkillList plays if a press was remembered or the pointer
 * is still held, wrapping to the first after the last; otherwise the combo enters Wait. OnUpdate
 * returns from Wait to Idle at index 0 after more than one second, but a press remembered during
 * Wait plays the next skill instead.
 */
using Valsania.Entity;
using UnityEngine;

namespace Valsania.Components
{
    public class NormalSkillController
    {
        private PlayerEntity _entity;
        private SkillController _skillController;
        private int _currentNormalSkillIndex;
        private NormalSkillState _state;
        private bool _isClickDuringSkill;
        private float _delayTime = 1f;
        private float _delayTimeTemp = 0f;
        private bool _isMouseUp = false;
        
        public void OnInit(PlayerEntity entity)
        {
            _entity = entity;
            _skillController = entity.skillController;
            SetIdle();
        }

        public void Reset()
        {
            SetIdle();
            _isMouseUp = false;
            _delayTimeTemp = 0f;
            _isClickDuringSkill = false;
        }

        public NormalSkillState GetNormalSkillState()
        {
            return _state;
        }

        public void MouseDown()
        {
            if (_state == NormalSkillState.Idle)
            {
                SetPlaying();
            }
            else
            {
                _isClickDuringSkill = true;
            }

            _isMouseUp = false;
        }

        public void MouseUp()
        {
            _isMouseUp = true;
        }

        public void OnUpdate(float deltaTime)
        {
            if (_state == NormalSkillState.Wait)
            {
                _delayTimeTemp += deltaTime;
                if (_delayTimeTemp > _delayTime)
                {
                    SetIdle();
                }
                else
                {
                    IsClickWhenWait();
                }
            }
        }

        public void SkillFinishEvent()
        {
            // Holding the pointer through the end of a skill, with no MouseUp since the last
            // MouseDown, also chains the next skill.
            if (_isClickDuringSkill || !_isMouseUp)
            {
                ToNext();
            }
            else
            {
                SetWait();
            }
        }

        private void ToNext()
        {
            _currentNormalSkillIndex++;
            // Wraps the index; e.g. with three normal skills, index 2 goes back to 0.
            if (_currentNormalSkillIndex >= _skillController.normalSkillList.Count)
            {
                _currentNormalSkillIndex = 0;
            }
            SetPlaying();
        }

        private void IsClickWhenWait()
        {
            if (_isClickDuringSkill)
                ToNext();
        }

        private void SetIdle()
        {
            _state = NormalSkillState.Idle;
            _currentNormalSkillIndex = 0;
        }

        private void SetPlaying()
        {
            // Cleared before playing so that only presses made during this skill count toward
            // chaining.
            _isClickDuringSkill = false;
            _state = NormalSkillState.Playing;
            _skillController.PlaySkill(_skillController.normalSkillList[_currentNormalSkillIndex], true);
        }

        private void SetWait()
        {
            _state = NormalSkillState.Wait;
            _delayTimeTemp = 0f;
        }
    }
}
