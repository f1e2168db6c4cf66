/*
 * Holds the skill events built from one container model and starts them together. Event classes
 * are found by reflection and mapped from their skillEventType. Call order is OnInit to create
 * events, then OnReset to arm them, then StartEvent to fire them.
 */
using Valsania.Entity;
using Valsania.Components;
using System;
using System.Collections.Generic;

namespace Valsania.Components
{
    public class SkillEventContainer
    {
        public Horizon.Model.SkillEventContainerModel model;
        public SkillObject skillObject;
        public bool isStart;
        public List<BaseSAEvent> eventList = new List<BaseSAEvent>();
        private List<BaseSAEvent> runningEventList = new List<BaseSAEvent>();
        /// <summary>
        /// The type map is shared by all containers and filled once, when the first container is
        /// constructed.
        /// </summary>
        private static Dictionary<int, Type> intToType = new Dictionary<int, Type>();
        private CharacterEntity _entity;

        public SkillEventContainer()
        {
            if (intToType.Count == 0)
            {
                Type[] types = DirectorRuntimeHelper.GetAllSubTypes(typeof(BaseSAEvent));
                for (int i = 0; i < types.Length; i++)
                {
                    // Each subclass is instantiated once just to read its skillEventType. Two
                    // subclasses reporting the same type would make Add throw.
                    BaseSAEvent evt = (BaseSAEvent)types[i].Assembly.CreateInstance(types[i].FullName);
                    intToType.Add((int)evt.skillEventType, evt.GetType());
                }
            }
        }

        public void OnInit(CharacterEntity entity, Horizon.Model.SkillEventContainerModel model, SkillObject skillObject)
        {
            _entity = entity;
            this.model = model;
            this.skillObject = skillObject;
            for (int i = 0; i < model.skillEventList.Count; i++)
            {
                CreateEvent(model.skillEventList[i]);
            }
        }

        public void StartEvent()
        {
            isStart = true;
            // Only events copied in by OnReset fire, so StartEvent before any OnReset starts
            // nothing.
            for (int i = 0; i < runningEventList.Count; i++)
            {
                runningEventList[i].OnEventStart();
            }
        }

        public void OnReset()
        {
            isStart = false;
            runningEventList.Clear();
            // Rebuilding from eventList lets the same events fire again on the next use.
            runningEventList.AddRange(eventList);
        }

        /// <summary>
        /// 根据传进来的model创建对应的实例
        /// </summary>
        void CreateEvent(Horizon.Model.BaseSkillEventModel model)
        {
            // An event type with no registered subclass throws KeyNotFoundException here.
            Type type = intToType[(int)model.eventType];
            BaseSAEvent e = (BaseSAEvent)type.Assembly.CreateInstance(type.FullName);
            e.container = this;
            e.OnInit(model, _entity);
            eventList.Add(e);
        }
    }
}
