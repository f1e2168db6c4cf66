// Replacement of the Behavior Designer runtime: BehaviorManager, the list of enabled trees and the runner that ticks them.
using System;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// BehaviorManager is a plain object here, so its instance exists from the first use and no
    /// scene object holds it, unlike Behavior Designer, where BehaviorManager is a MonoBehaviour on
    /// a scene object that ticks the enabled trees in its own Update.
    /// </summary>
    public class BehaviorManager
    {
        // The run state of one enabled Behavior: its tasks in tree order and the indices of the running ones.
        public class BehaviorTree
        {
            public Behavior behavior;
            public List<Task> taskList = new List<Task>();
            public List<Stack<int>> activeStack = new List<Stack<int>>();
        }

        public static readonly BehaviorManager instance = new BehaviorManager();

        public List<BehaviorTree> BehaviorTrees = new List<BehaviorTree>();

        private BehaviorTree Find(Behavior behavior)
        {
            return BehaviorTrees.Find(t => (object)t.behavior == behavior);
        }

        public void EnableBehavior(Behavior behavior)
        {
            if (Find(behavior) != null)
            {
                return;
            }
            BehaviorTrees.RemoveAll(t => t.behavior == null);
            BehaviorTree tree = new BehaviorTree { behavior = behavior };
            tree.activeStack.Add(new Stack<int>());
            if (behavior.rootTask != null)
            {
                AddTask(tree, behavior.rootTask);
            }
            for (int i = 0; i < tree.taskList.Count; ++i)
            {
                Task task = tree.taskList[i];
                task.Owner = behavior;
                BindVariables(behavior, task);
            }
            BehaviorTrees.Add(tree);
            for (int i = 0; i < tree.taskList.Count; ++i)
            {
                Task task = tree.taskList[i];
                if (!task.awoken)
                {
                    task.awoken = true;
                    task.OnAwake();
                }
            }
        }

        public void DisableBehavior(Behavior behavior)
        {
            BehaviorTree tree = Find(behavior);
            if (tree == null)
            {
                return;
            }
            if (behavior.rootTask != null)
            {
                Abort(tree, behavior.rootTask);
            }
            BehaviorTrees.Remove(tree);
        }

        // One frame of the tree: resumes the running path, or starts again from the root when the last run completed.
        public void Tick(Behavior behavior)
        {
            BehaviorTree tree = Find(behavior);
            if (tree == null || behavior.rootTask == null)
            {
                return;
            }
            // A root that ended on an earlier frame is started again here, so every tree restarts
            // once it completes; in Behavior Designer a completed tree stops and is disabled
            // unless its Behavior has restartWhenComplete set, which is off by default.
            Run(tree, behavior.rootTask);
        }

        internal void AbortChildren(ParentTask parent)
        {
            BehaviorTree tree = Find(parent.Owner);
            if (tree == null || parent.Children == null)
            {
                return;
            }
            foreach (Task child in parent.Children)
            {
                Abort(tree, child);
            }
        }

        private static void AddTask(BehaviorTree tree, Task task)
        {
            task.index = tree.taskList.Count;
            tree.taskList.Add(task);
            ParentTask parent = task as ParentTask;
            if (parent != null && parent.Children != null)
            {
                foreach (Task child in parent.Children)
                {
                    AddTask(tree, child);
                }
            }
        }

        // A SharedVariable field left out of the data gets a fresh variable; a named one is the behavior's variable of that name.
        private static void BindVariables(Behavior behavior, Task task)
        {
            for (Type type = task.GetType(); type != null && type != typeof(Task); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(SharedVariable).IsAssignableFrom(field.FieldType) || field.FieldType.IsAbstract)
                    {
                        continue;
                    }
                    SharedVariable variable = (SharedVariable)field.GetValue(task);
                    if (variable == null)
                    {
                        field.SetValue(task, Activator.CreateInstance(field.FieldType));
                    }
                    else if (!string.IsNullOrEmpty(variable.Name))
                    {
                        SharedVariable shared = behavior.GetVariable(variable.Name);
                        if (shared == null)
                        {
                            behavior.SetVariable(variable.Name, variable);
                        }
                        else if (field.FieldType.IsInstanceOfType(shared))
                        {
                            field.SetValue(task, shared);
                        }
                    }
                }
            }
        }

        private TaskStatus Run(BehaviorTree tree, Task task)
        {
            if (task.status != TaskStatus.Running)
            {
                task.status = TaskStatus.Running;
                tree.activeStack[0].Push(task.index);
                ParentTask starting = task as ParentTask;
                if (starting != null)
                {
                    starting.childIndex = 0;
                    starting.childStatus = TaskStatus.Success;
                }
                if (task is Interrupt)
                {
                    ((Interrupt)task).interruptStatus = null;
                }
                task.OnStart();
            }
            ParentTask parent = task as ParentTask;
            TaskStatus status = parent != null ? RunChildren(tree, parent) : task.OnUpdate();
            if (task.status != TaskStatus.Running)
            {
                // Ended by an interrupt while it ran.
                return TaskStatus.Inactive;
            }
            if (status != TaskStatus.Running)
            {
                End(tree, task, status);
            }
            return status;
        }

        private TaskStatus RunChildren(BehaviorTree tree, ParentTask parent)
        {
            int count = parent.Children == null ? 0 : Math.Min(parent.Children.Count, parent.MaxChildren());
            while (parent.childIndex < count)
            {
                TaskStatus status = Run(tree, parent.Children[parent.childIndex]);
                if (parent.status != TaskStatus.Running)
                {
                    return TaskStatus.Inactive;
                }
                Interrupt interrupt = parent as Interrupt;
                if (interrupt != null && interrupt.interruptStatus.HasValue)
                {
                    return interrupt.interruptStatus.Value;
                }
                if (status == TaskStatus.Running)
                {
                    return status;
                }
                parent.childIndex++;
                parent.childStatus = status;
                if (!parent.CanRunNext(status))
                {
                    break;
                }
            }
            return parent.childStatus;
        }

        private static void End(BehaviorTree tree, Task task, TaskStatus status)
        {
            task.status = status;
            Stack<int> stack = tree.activeStack[0];
            if (stack.Count > 0 && stack.Peek() == task.index)
            {
                stack.Pop();
            }
            task.OnEnd();
        }

        // Stops a running task and its running children, deepest first.
        private static void Abort(BehaviorTree tree, Task task)
        {
            if (task == null || task.status != TaskStatus.Running)
            {
                return;
            }
            ParentTask parent = task as ParentTask;
            if (parent != null && parent.Children != null)
            {
                foreach (Task child in parent.Children)
                {
                    Abort(tree, child);
                }
            }
            End(tree, task, TaskStatus.Inactive);
        }
    }
}
