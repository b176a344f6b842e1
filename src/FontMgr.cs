/*
 * Gives other scripts static access to the English and Thai fonts assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontMgr : MonoBehaviour {
	public static FontMgr Instance;
	public Font en;
	public Font th;
	void Awake () {
		Instance = this;
	}
}
