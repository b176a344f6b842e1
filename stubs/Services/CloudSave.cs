// Stand-in for the cloud-save service (SaveDataInstanceCtrl, SaveDataHelper, SomeClass): there is
// no cloud. Every saved value reads "0" (nothing owned, so remove-ads stays behind the store), and
// saving and synchronising do nothing.
public class SaveDataInstanceCtrl
{
    public static SaveDataInstanceCtrl Instance = new SaveDataInstanceCtrl();

    public string GetDataByKey(string key)
    {
        return "0";
    }
}

public static class SaveDataHelper
{
    public static void SaveAllData(int id)
    {
    }
}

public static class SomeClass
{
    public static void SynchronizeData()
    {
    }
}
