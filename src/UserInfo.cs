/// <summary>
/// Plain name-and-country pair; the one-argument constructor sets country to 0.
/// </summary>
public class UserInfo
{
	public string name;
	public int country;

	public UserInfo(string name, int country)
	{
		this.name = name;
		this.country = country;
	}

	public UserInfo(string name)
	{
		this.name = name;
		country = 0;
	}
}
