namespace BehaviorDesigner.Runtime.Tasks
{
	// Describes the state of the task
	public enum TaskStatus
	{
		Inactive,      // The task is inactive
		Failure,       // The task has failed
		Success,       // The task has succeeded
		Running        // The task is currently running
	};
}
