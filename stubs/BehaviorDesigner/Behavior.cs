// Replacement of the Behavior Designer runtime: Behavior (the component holding a task tree) and BehaviorTree.
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
    public abstract class Behavior : MonoBehaviour, IBehavior
    {
        // Added by the project: the entity the tasks act for (set by AIController before EnableBehavior).
        public Valsania.Entity.BaseEntity mBaseEntity;

        // The tree, written in the prefab as nested tasks.
        public Task rootTask;
        // Named variables; a task's SharedVariable field with the same Name uses these.
        public List<SharedVariable> variables = new List<SharedVariable>();

        public void EnableBehavior()
        {
            BehaviorManager.instance.EnableBehavior(this);
        }

        public void DisableBehavior()
        {
            BehaviorManager.instance.DisableBehavior(this);
        }

        // The enabled tree is ticked once a frame.
        protected void Update()
        {
            BehaviorManager.instance.Tick(this);
        }

        protected void OnDestroy()
        {
            DisableBehavior();
        }

        public BehaviorSource GetBehaviorSource()
        {
            return new BehaviorSource { RootTask = rootTask, Variables = variables };
        }

        public void SetBehaviorSource(BehaviorSource behaviorSource)
        {
            rootTask = behaviorSource.RootTask;
            variables = behaviorSource.Variables;
        }

        public Object GetObject()
        {
            return this;
        }

        public string GetOwnerName()
        {
            return gameObject.name;
        }

        public SharedVariable GetVariable(string name)
        {
            return GetBehaviorSource().GetVariable(name);
        }

        public void SetVariable(string name, SharedVariable item)
        {
            GetBehaviorSource().SetVariable(name, item);
        }

        public void SetVariableValue(string name, object value)
        {
            SharedVariable variable = GetVariable(name);
            if (variable != null)
            {
                variable.SetValue(value);
            }
        }
    }

    public class BehaviorTree : Behavior
    {
    }
}
