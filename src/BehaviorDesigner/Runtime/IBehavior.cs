using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	// Interface for behaviors to be accesed by the external editor
	public interface IBehavior
	{
		BehaviorSource GetBehaviorSource();
		void SetBehaviorSource(BehaviorSource behaviorSource);
		Object GetObject();
		int GetInstanceID();
		string GetOwnerName();
		SharedVariable GetVariable(string name);
		void SetVariable(string name, SharedVariable item);
		void SetVariableValue(string name, object value);
	}
}
