/*
 * Runs one skill's event timeline on a per-frame clock. OnInit builds a SkillEventContainer for
 * each container model and resets it. OnStart rewinds the clock and resets every container. Each
 * OnUpdate adds the frame delta and starts every unstarted container whose time has passed. When
 * the start count reaches the container count, the object asks skillController to remove it.
 * skillController must be set before that point.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEditor;
using Horizon.Model;

namespace Valsania.Components
{
    public class HitEventsObject
    {
        public SkillController skillController;
        private SkillObject _skillObject;
        private Valsania.Entity.CharacterEntity _entity;

        private float _timeTemp = 0;

        /// <summary>
        /// Counts StartEvent calls since the last OnStart. It is compared with the container count
        /// to detect completion.
        /// </summary>
        private int _index = 0;
        private List<SkillEventContainer> _eventContainerList = new List<SkillEventContainer>();

        public void OnInit(Valsania.Entity.CharacterEntity entity, SkillObject skillObject, List<SkillEventContainerModel> skillEventListModel)
        {
            _timeTemp = 0;

            _entity = entity;
            _skillObject = skillObject;
            for (int i = 0; i < skillEventListModel.Count; ++i)
            {
                SkillEventContainer eventContainer = new SkillEventContainer();
                eventContainer.OnInit(entity, skillEventListModel[i], skillObject);
                eventContainer.OnReset();
                _eventContainerList.Add(eventContainer);
            }
        }

        public void OnStart()
        {
            _timeTemp = 0;
            _index = 0;
            for (int i = 0; i < _eventContainerList.Count; ++i)
            {
                _eventContainerList[i].OnReset();
            }
        }

        public void OnUpdate(float deltaTime)
        {
            OnEventUpdate(deltaTime);
        }

        public bool IsOnEntity(int skillID)
        {
            // Needs OnInit first, since _skillObject is dereferenced.
            if (skillID != _skillObject.GetModel().skillID)
            {
                return false;
            }

            return true;
        }

        private void OnEventUpdate(float deltaTime)
        {
            _timeTemp += deltaTime;

            for (int i = 0; i < _eventContainerList.Count; ++i)
            {
                // With times 0.1 and 0.3 and 0.2-second frames, the first update (time 0.2) starts
                // one container, and the second (time 0.4) starts the other, bringing _index to 2.
                if (_eventContainerList[i].model.time < _timeTemp
                    && _eventContainerList[i].isStart == false)
                {
                    _index++;

                    _eventContainerList[i].StartEvent();
                }
            }

            // An empty list also matches (0 == 0), so such an object is removed on its first
            // update.
            if (_eventContainerList.Count == _index)
            {
                skillController.RemoveFinishHitEventsObject(this);
                _timeTemp = 0;
            }
        }
    }
}
