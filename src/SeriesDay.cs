using System;

/// <summary>
/// Consecutive login days, for the seriesdays task.
/// </summary>
public class SeriesDay
{
	public static SeriesDay Instance = new SeriesDay();

	/// <summary>
	/// Consecutive login days counting from 0 (the first day is 0). Reads the count AccLoginCtrl
	/// keeps, applying its calendar-day rule without saving, so the answer does not depend on
	/// whether AccLoginCtrl has counted today yet.
	/// </summary>
	public int GetConsecutiveLogInNum()
	{
		int days = GlobalPersistanceData.Instance.AccLogin_mission.Value;
		double hours = (DateTime.Now - GlobalPersistanceData.Instance.MyLoginTime.Value).TotalHours;
		if (days == 0 || hours >= 48)
		{
			days = 1;
		}
		else if (hours >= 24)
		{
			days++;
		}
		return days - 1;
	}
}
