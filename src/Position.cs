using UnityEngine;

public class Position : MonoBehaviour {
	public Vector2 position;
	public int id;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Sets both fields together so the position and id stay paired.
	/// </summary>
	public void setPosition(Vector2 position,int id){
		this.position = position;
		this.id = id;
	}
}
