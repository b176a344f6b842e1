using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Has no fields, and its Start and Update bodies are empty.
/// </summary>
public class Code : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
