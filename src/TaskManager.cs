/// <summary>
/// TaskManager holds nothing; VipTaskInfo just stores isVip and vipid as given.
/// </summary>
public class TaskManager
{
	public TaskManager()
	{
	}
}

public class VipTaskInfo
{
	public bool isVip;
	public int vipid;
	public VipTaskInfo(bool isVip, int vipid)
	{
		this.isVip = isVip;
		this.vipid = vipid;
	}
}
