/*
 * Base animation state. Enter fires the named trigger on the entity's animator and stamps this
 * state's stateType onto the entity. Exit and Update do nothing here, so subclasses add any
 * timing.
 */
using Valsania.Entity;
using UnityEngine;

namespace Valsania.Animation
{
    public class BaseState
    {
        public CharacterEntity entity;
        public StateType stateType;
        public Animator animator;
        public string animationName;

        public BaseState()
        {
        }

        public virtual void Enter(string animationName)
        {
            entity.animator.SetTrigger(animationName);
            entity.state = stateType;
        }

        public virtual void Exit()
        {
        }

        public virtual void Update()
        {
        }
    }
}
