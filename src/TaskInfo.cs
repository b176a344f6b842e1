/// <summary>
/// Task info.
/// </summary>
public class TaskInfo
{
	public int taskid;
	public TaskType taskType;
	public int target;
	/// <summary>
	/// Stores the three values as given; nothing is checked or derived here.
	/// </summary>
	public TaskInfo(int taskid, TaskType taskType, int target)
	{
		this.taskid = taskid;
		this.taskType = taskType;
		this.target = target;
	}
}
