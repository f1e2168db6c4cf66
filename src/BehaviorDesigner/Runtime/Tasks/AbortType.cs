namespace BehaviorDesigner.Runtime.Tasks
{
	// An enum specify what the composite should abort.
	public enum AbortType
	{
		None,          // No conditional aborts
		Self,          // If the higher priority sibling changes from failure to success the lower priority task will abort
		LowerPriority, // If a conditional task changes from failure to success the lower priority sibling will abort
		Both           // Both Self and LowerPriority conditional abort types
	};
}
