// Stand-in for the asset-store sample library's UniqueObjectManager, which its demo script
// UniqueGameLogic drives: plain lists of prefabs, scene objects and the objects made from prefabs
// by name.
using System.Collections.Generic;
using UnityEngine;

public static class UniqueObjectManager
{
    public static GameObject[] Prefabs = new GameObject[0];
    public static GameObject[] SceneObjects = new GameObject[0];
    public static List<GameObject> CreatedObjects = new List<GameObject>();

    public static GameObject InstantiatePrefab(string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject prefab = System.Array.Find(Prefabs, p => p.name == prefabName);
        GameObject go = Object.Instantiate(prefab);
        go.transform.position = position;
        go.transform.rotation = rotation;
        CreatedObjects.Add(go);
        return go;
    }

    public static void DestroyObject(GameObject go)
    {
        CreatedObjects.Remove(go);
        Object.Destroy(go);
    }
}
