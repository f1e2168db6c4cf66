/*
 * Monster task with an empty constructor that adds no behavior to Action.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class GetSelectTarget : Action
    {
        public GetSelectTarget()
        {

        }

    }
}
