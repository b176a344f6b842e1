/*
 * Fills a UI Text with a localized string looked up by integer ID and the current language in
 * GlobalPersistanceData; an ID of 0 leaves the text untouched. MissionUIchange replaces the '%'
 * and '#' placeholders in the text with values from each mission's configuration at its current
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class TextViewCtrl : MonoBehaviour {

    public int id;
    public Text text;
    // Use this for initialization
    void Start()
    {
        if(text==null)
        {
        }
        SetID(id);

    }

    /// <summary>
    /// Stores the ID even when it is 0, so GetConfigString uses it later; the text is set only
    /// here, so a later language change does not refresh it.
    /// </summary>
    public void SetID(int id)
    {
        this.id = id;
        if(id==0)
        {
            return;
        }
        text.text = MyinfoData.getText(id,GlobalPersistanceData.Instance.CurrentLanguage.Value);
    }

    /// <summary>
    /// Looks up the same localized string without writing it to the Text.
    /// </summary>
    public string GetConfigString()
    { 
       return MyinfoData.getText(id, GlobalPersistanceData.Instance.CurrentLanguage.Value);
    }

    /// <summary>
    /// The case number selects which mission's configuration fills the placeholders; any other
    /// number leaves the text unchanged.
    /// </summary>
    void MissionUIchange(int id) {
        switch (id) {
            case 1:{
                    text.text = text.text.Replace("%",MyinfoData.getMission_1_Configure(GlobalPersistanceData.GetMissionLevel ("mission1")).killCount);
                    break;
                }
            case 2: {
                    // Removes the configured size text before inserting it with a percent sign, so
                    // the value is not doubled: "50 %" with sizePercent "50" becomes " %", then "
                    // 50%".
                    text.text = text.text.Replace(MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel("mission2")).sizePercent,string.Empty);
                    text.text = text.text.Replace("%", MyinfoData.getMission_2_Configure(GlobalPersistanceData.GetMissionLevel ("mission2")).sizePercent+"%");
                    break;
                }
            case 3:{
                    text.text = text.text.Replace(MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel("mission3")).sizePercent,string.Empty);
                    text.text = text.text.Replace("%", MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel ("mission3")).sizePercent+"%");
                    text.text = text.text.Replace("#", MyinfoData.getMission_3_Configure(GlobalPersistanceData.GetMissionLevel ("mission3")).killCount);
                    break;
                }                
            case 4:{
                    text.text =text.text.Replace("#",MyinfoData.getMission_4_Configure(GlobalPersistanceData.GetMissionLevel ("mission4")).rank);
                    break;
                }
            case 5:{
                    text.text = text.text.Replace("#",MyinfoData.getMission_5_Configure(GlobalPersistanceData.GetMissionLevel ("mission5")).getPropCount);
                    break;
                }
            case 6:{
                    text.text = text.text.Replace("#",MyinfoData.getMission_6_Configure(GlobalPersistanceData.GetMissionLevel ("mission6")).gameCount);
                    break;
                }
            case 7:{
                    text.text = text.text.Replace("#",MyinfoData.getMission_7_Configure(GlobalPersistanceData.GetMissionLevel("mission7")).aliveTime);
                    break;
                }
            case 8:{
                    text.text = text.text.Replace("#",MyinfoData.getMission_8_Configure(GlobalPersistanceData.GetMissionLevel ("mission8")).getCoin);
                    break;
                }
            case 9:{
                    text.text = text.text.Replace("#",MyinfoData.getMission_9_Configure(GlobalPersistanceData.GetMissionLevel ("mission9")).eggCount);
                    break;
                }
            case 10:{
                    text.text = text.text.Replace("#", MyinfoData.getMission_10_Configure(GlobalPersistanceData.GetMissionLevel("mission10")).games);
                    break;
                }
            case 11:
                {
                    // Mission 11 fills both placeholders with the same login value.
                    text.text = text.text.Replace("%", MyinfoData.getMission_11_Configure(GlobalPersistanceData.GetMissionLevel("mission11")).login);
                    text.text = text.text.Replace("#", MyinfoData.getMission_11_Configure(GlobalPersistanceData.GetMissionLevel("mission11")).login);
                    break;
                }

            default:
                break;
        }
    }
}
