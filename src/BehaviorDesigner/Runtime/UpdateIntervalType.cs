namespace BehaviorDesigner.Runtime
{
	// The type of interval to run on.
	public enum UpdateIntervalType
	{
		EveryFrame,               // Run each frame
		SpecifySeconds,           // Run based on the number of seconds
		Manual                    // The behavior tree will call the tick method manually
	};
}
