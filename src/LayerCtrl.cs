/*
 * Keeps one scene object that resolves the Player, Prop and Wall layer indices and exposes them,
 * along with the masks set in the inspector, through the static instance.
 */
using UnityEngine;

public class LayerCtrl : MonoBehaviour
{
    public static LayerCtrl instance;
    public LayerMask PlayerMask;
    public LayerMask PropMask;
    public LayerMask WallMask;
    public int PlayerLayer;
    public int PropLayer;
    public int WallLayer;

    /// <summary>
    /// AddComponent runs Awake at once, which fills instance and the layer numbers.
    /// </summary>
    public static void init()
    {
        if(!instance)
        {
            var obj = new GameObject();
            instance = obj.AddComponent<LayerCtrl>();
            obj.name = "LayerCtrl";
        }
    }
    private void Awake()
    {
        instance = this;
        // NameToLayer returns -1 for a layer name not defined in the project.
        PlayerLayer = LayerMask.NameToLayer("Player");
        PropLayer = LayerMask.NameToLayer("Prop");
        WallLayer = LayerMask.NameToLayer("Wall");
    }

}
