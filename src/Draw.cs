/*
 * Lazily created singleton that submits one mesh draw per call through Graphics.DrawMesh, applying
 * optional alpha, z-rotation, depth and scale.
 */
using UnityEngine;

public class Draw
{
    static Draw _instance;
    public static Draw instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Draw();
            }
            return _instance;
        }
    }

    Quaternion rotation = Quaternion.identity;

    public void draw(Mesh mesh, Vector3 position, Material mat, int depth, int angle,
        float alpha, float scaleX = 1f, float scaleY = 1f)
    {
        if (alpha != 0)
        {
            // Alpha is written into the material itself, so it persists for later draws that share
            // that material. An alpha of 0 leaves the material's current alpha unchanged rather
            // than hiding the mesh.
            mat.SetColor("_Color", new Color(mat.color.r, mat.color.g, mat.color.b, alpha));
        }
        rotation = Quaternion.identity;
        if (angle != 0)
        {
            rotation = Quaternion.Euler(0, 0, angle);
        }
        if(depth != 0)
        {
            // Depth replaces z; a depth of 0 keeps the position's own z.
            position = new Vector3(position.x, position.y, depth);
        }
        if (scaleX != 1f || scaleY != 1f)
        {
            Vector3 scale = new Vector3(scaleX, scaleY, 1f);
            Matrix4x4 matrix = Matrix4x4.TRS(position, rotation, scale);
            Graphics.DrawMesh(mesh, matrix, mat, 0);
        }
        else
        {
            Graphics.DrawMesh(mesh, position, rotation, mat, 0);
        }
    }
}
