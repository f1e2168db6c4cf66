// Replacement of the Behavior Designer runtime: BehaviorSource, a tree's root task and its named variables.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorSource : IVariableSource
    {
        public Task RootTask;
        public List<SharedVariable> Variables = new List<SharedVariable>();

        public SharedVariable GetVariable(string name)
        {
            return Variables.Find(v => v != null && v.Name == name);
        }

        public List<SharedVariable> GetAllVariables()
        {
            return Variables;
        }

        public void SetVariable(string name, SharedVariable sharedVariable)
        {
            sharedVariable.Name = name;
            int i = Variables.FindIndex(v => v != null && v.Name == name);
            if (i >= 0)
            {
                Variables[i] = sharedVariable;
            }
            else
            {
                Variables.Add(sharedVariable);
            }
        }

        public void SetAllVariables(List<SharedVariable> variables)
        {
            Variables = variables;
        }

        public void UpdateVariableName(SharedVariable sharedVariable, string name)
        {
            sharedVariable.Name = name;
        }
    }
}
