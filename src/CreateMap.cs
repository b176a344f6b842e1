/*
 * Draws a grid of copies of one mesh straight to the GPU every frame, without creating GameObjects
 * for them. At Start, init takes the mesh from meshOb's MeshFilter and materials from the
 * SpriteRenderers on matOb and matObMap2, hides those source objects, and builds material copies
 * textured with each sprite's texture. Update then calls Draw, which passes positions to
 * DrawBlock, and DrawBlock issues Graphics.DrawMesh. init must run before the first Draw, and all
 * three source objects must be assigned with the expected components.
 */
using UnityEngine;

public class CreateMap : MonoBehaviour {
    public Mesh mesh;
    public Material mat;
    public Texture2D textrue;
    public GameObject meshOb;
    public GameObject matOb;

    public GameObject matObMap2;


    private Material mat2;

    Material drawMat;
    Material drawMat2;

    // Use this for initialization
    void Start () {
	    init();
    }
	
    // Update is called once per frame
    void Update () {
	    this.Draw();
    }

    void init(){
        // Overwrites any mesh assigned in the Inspector. The source object is hidden next so that
        // only the copies drawn by DrawMesh are visible.
        mesh = meshOb.GetComponent<MeshFilter> ().sharedMesh;
        meshOb.SetActive (false);

        mat = matOb.GetComponent<SpriteRenderer> ().sharedMaterial;
        matOb.SetActive (false);

        // A copy is used so that the alpha written in DrawBlock changes drawMat and not the shared
        // asset used by other renderers.
        drawMat = new Material (mat);
        drawMat.mainTexture  = matOb.GetComponent<SpriteRenderer>().sprite.texture;

        mat2 = matObMap2.GetComponent<SpriteRenderer> ().sharedMaterial;
        matObMap2.SetActive (false);

        drawMat2 = new Material (mat2);
        drawMat2.mainTexture = matObMap2.GetComponent<SpriteRenderer> ().sprite.texture;

    }
    void Draw(){
        // i and j each run from 0 to 10 inclusive, giving 11 × 11 = 121 blocks; i - 5 spans -5 to
        // 5, so the grid is centred on the origin. Graphics.DrawMesh renders for one frame only,
        // which is why this runs on every Update.
        for (int i = 0; i <= 10; i++) {
            for (int j = 0; j <= 10; j++) {
                DrawBlock (mesh, new Vector3 (i - 5, j - 5, 0), drawMat, 0, 0, 1);
            }
        }
    }


    /// <summary>
    /// Draws the block.
    /// </summary>
    /// <param name="mesh">Mesh.</param>
    /// <param name="pos">Position.</param>
    /// <param name="material">Material.</param>
    /// <param name="zIndex">Z index.</param>
    /// <param name="angle">Angle.</param>
    /// <param name="alpha">Alpha.</param>
    /// <param name="scaleX">Scale x.</param>
    /// <param name="scaleY">Scale y.</param>
    void DrawBlock(Mesh mesh, Vector3 pos, Material material, int zIndex, int angle, float alpha, float scaleX = 1f, float scaleY = 1f) {
        // An alpha of 0 means "leave the colour alone", not fully transparent. Any other value is
        // written into the passed material, so it affects every block drawn with that material.
        if (alpha != 0) {
            material.SetColor ("_Color",new Color(material.color.r,material.color.g,material.color.b,alpha));
        }

        Quaternion rotation = Quaternion.identity;
        if (angle != 0) {
            rotation = Quaternion.Euler(0f, 0f, angle);
        }
        // A zIndex of 0 keeps the caller's pos.z. Any other value replaces z with zIndex.
        if (zIndex != 0) {
            pos = new Vector3(pos.x, pos.y, zIndex);
        }
        // At the default scale of 1, 1 the position/rotation overload is used. Otherwise a TRS
        // matrix is built; for example, scaleX = 2 draws the mesh twice as wide, centred on pos.
        if (scaleX != 1f || scaleY != 1f) {
            Vector3 scaleTemp = new Vector3(scaleX, scaleY, 1f);
            Matrix4x4 matrix = Matrix4x4.TRS(pos, rotation, scaleTemp);
            Graphics.DrawMesh(mesh, matrix, material, 0);
        }
        else {
            Graphics.DrawMesh(mesh, pos, rotation, material, 0);
        }
    }
}
