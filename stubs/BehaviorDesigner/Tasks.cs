// Replacement of the Behavior Designer runtime: the task classes (Task, Action, Conditional, ParentTask, Sequence, Selector, Interrupt).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Task
    {
        [SerializeField] private string friendlyName;

        // Run state, kept by BehaviorManager (not serialized, so an instantiated copy starts fresh).
        internal TaskStatus status;
        internal int index;
        internal bool awoken;

        public Behavior Owner { get; set; }

        public string FriendlyName
        {
            get { return string.IsNullOrEmpty(friendlyName) ? GetType().Name : friendlyName; }
            set { friendlyName = value; }
        }

        // Once, when the tree is first enabled (Owner is set).
        public virtual void OnAwake() { }
        // Each time the task starts running.
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        // Each time the task stops running (done or interrupted).
        public virtual void OnEnd() { }
        // Editor reset to defaults; the runtime never calls it.
        public virtual void OnReset() { }

        protected Coroutine StartCoroutine(IEnumerator routine)
        {
            return Owner.StartCoroutine(routine);
        }
    }

    public abstract class Action : Task
    {
    }

    public abstract class Conditional : Task
    {
    }

    public abstract class ParentTask : Task
    {
        [SerializeField] protected List<Task> children = new List<Task>();

        internal int childIndex;
        internal TaskStatus childStatus;

        public List<Task> Children { get { return children; } set { children = value; } }

        public virtual int MaxChildren() { return int.MaxValue; }

        // Whether the next child runs after a child ended with this status.
        public virtual bool CanRunNext(TaskStatus childStatus) { return true; }
    }

    // Runs its children in order until one fails.
    public class Sequence : ParentTask
    {
        public override bool CanRunNext(TaskStatus childStatus) { return childStatus != TaskStatus.Failure; }
    }

    // Runs its children in order until one succeeds.
    public class Selector : ParentTask
    {
        public override bool CanRunNext(TaskStatus childStatus) { return childStatus != TaskStatus.Success; }
    }

    // Runs its one child; DoInterrupt stops that child at once and the Interrupt ends with the given status.
    public class Interrupt : ParentTask
    {
        internal TaskStatus? interruptStatus;

        public override int MaxChildren() { return 1; }

        public void DoInterrupt(TaskStatus status)
        {
            if (this.status != TaskStatus.Running)
            {
                return;
            }
            interruptStatus = status;
            BehaviorManager.instance.AbortChildren(this);
        }
    }
}
