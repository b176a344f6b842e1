/*
 * Draws a filled red circle from rim points spread around a center, used to preview the slow-down
 * prop radius when C is pressed. ToDrawCircleSolid builds the rim by rotating the transform's
 * forward vector about the Y axis. CreateMesh fans the points into triangles on one shared static
 * object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class DrawCircleSolid : MonoBehaviour {

	public static GameObject go;
	public static MeshFilter mf;
	public static MeshRenderer mr;
	public static Shader shader;

	void Update () {
		if (Input.GetKeyDown (KeyCode.C)) {
			// The radius comes from the speed-down prop configuration, parsed with the invariant
			// culture.
			ToDrawCircleSolid (transform,transform.localPosition,float.Parse(MyinfoData.getSpeedDownPropConfigure(1).radius, CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// 为一个三角形集合自动生成三角索引并生成mesh
	/// </summary>
	/// <returns>The mesh.</returns>
	/// <param name="vertices">Vertices.</param>
	private static GameObject CreateMesh(List<Vector3> vertices)
	{
		Mesh mesh = new Mesh ();
		// A fan over n points needs n - 2 triangles, each made from point 0 and the next two
		// points; the 101 rim points give 99.
		int triangleCount = vertices.Count-2;
		int[] indices = new int[3*triangleCount];
		for (int i = 0; i < triangleCount; i++) {
			indices [3 * i] = 0;
			indices [3 * i + 1] = i+1;
			indices [3 * i + 2] = i + 2;
		}

		// One shared object is created on first use. Every later call replaces its mesh and
		// destroys the old one.
		if (go == null) {
			go = new GameObject ("mesh");
			go.transform.position = new Vector3(0,0.1f,0);
			mf = go.AddComponent<MeshFilter> ();
			mr = go.AddComponent<MeshRenderer> ();
			shader = Shader.Find ("Unlit/Color");
		}
		mesh.vertices = vertices.ToArray();
		mesh.triangles = indices;
		Destroy (mf.sharedMesh);
		mf.mesh = mesh;
		mr.material.shader = shader;
		mr.material.color = Color.red;
		return go;
	}

	//绘制实心圆
	public static void ToDrawCircleSolid(Transform t,Vector3 center,float radius){

		int segments = 100;//分多少份
		float per = 360f / segments;//每份角度

		//构造圆点
		Vector3 forward = t.forward;

		List<Vector3> vertices = new List<Vector3> ();
		// The loop runs through segments inclusive, so the last point repeats the first at 360
		// degrees and closes the circle, with 3.6 degrees between points.
		for (int i = 0; i <= segments; i++) {
			Vector3 v = Quaternion.Euler (0, per * i, 0) *forward* radius +center;

			vertices.Add (v);
		}
		//调用生成mesh方法
		CreateMesh (vertices);
	}
}
