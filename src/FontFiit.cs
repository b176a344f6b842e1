/*
 * Assigns a font to every Text component under this object when it starts, based on the saved
 * current language. It relies on FontMgr.Instance already being set by FontMgr's Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontFiit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Font_fit (GlobalPersistanceData.Instance.CurrentLanguage.Value);
	}

    void Font_fit(Languege language)
    {
        // Passing true also includes Text on inactive children. Texts tagged noChangeFont keep
        // their font, Thai gets the th font, and any other language gets en.
        Text[] texts = GetComponentsInChildren<Text>(true);
        foreach (var n in texts) {
            if(n.gameObject.tag== "noChangeFont"){
				continue;
			}
            switch (language) {
                case Languege.Thai:
					n.font = FontMgr.Instance.th; 
                    continue;
                default:
					n.font = FontMgr.Instance.en; 
                    continue;
            }
        }
    }
}
