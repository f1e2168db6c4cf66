using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
	// Interface to all sources of variables like the BehaviorSource and ExternalBehavior
	public interface IVariableSource
	{
		SharedVariable GetVariable(string name);
		List<SharedVariable> GetAllVariables();
		void SetVariable(string name, SharedVariable sharedVariable);
		void SetAllVariables(List<SharedVariable> variables);
		void UpdateVariableName(SharedVariable sharedVariable, string name);
	}
}
