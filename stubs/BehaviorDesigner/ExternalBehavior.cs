// Replacement of the Behavior Designer runtime: ExternalBehavior, a tree kept apart from any object.
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// Here ExternalBehavior is a plain object; in Behavior Designer it is a ScriptableObject
    /// asset.
    /// </summary>
    public abstract class ExternalBehavior : IVariableSource
    {
        public BehaviorSource BehaviorSource = new BehaviorSource();

        public SharedVariable GetVariable(string name) { return BehaviorSource.GetVariable(name); }
        public List<SharedVariable> GetAllVariables() { return BehaviorSource.GetAllVariables(); }
        public void SetVariable(string name, SharedVariable sharedVariable) { BehaviorSource.SetVariable(name, sharedVariable); }
        public void SetAllVariables(List<SharedVariable> variables) { BehaviorSource.SetAllVariables(variables); }
        public void UpdateVariableName(SharedVariable sharedVariable, string name) { BehaviorSource.UpdateVariableName(sharedVariable, name); }
    }
}
