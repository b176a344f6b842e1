using UnityEngine;
using Entitas;

public class FPSCtrl : MonoBehaviour {

	static private float _FPS = 60f;
	static public float FPS{
		get{

			return _FPS;
		}
		// Setting FPS also sets Unity's target frame rate, truncated to int. The invincible colour
		// cycle counts frames with this value.
		set{
			Application.targetFrameRate = (int)value;
			_FPS = value;
		}

	}
	// Use this for initialization
	void Start () {
		FPS = 60;
    }
	
	// Update is called once per frame
	void Update () {
	}
}
