using UnityEngine;
using System.Collections;
// Attach this script to any gameobject to see the different features in action
public class UniqueGameLogic : MonoBehaviour
{
	// Use this for initialization
	public void Start () 
	{
		// All three routines wait 3 seconds and then repeat every second.
		StartCoroutine (DestroyOrCreateRoutine (3, 1));
		StartCoroutine (ScaleRoutine (3, 1));
		StartCoroutine (MakeChildRoutine (3, 1));
	}
	// Destroy random prefabs, or create a prefab
	public IEnumerator DestroyOrCreateRoutine(float delaySeconds, float runEverySeconds) 
	{
		
		yield return new WaitForSeconds(delaySeconds);
		
		while (true)
		{
			// Destroy the object
			if ( UniqueObjectManager.CreatedObjects.Count > 9 )
			{
				// Destroying above 9 and creating otherwise keeps the count hovering around 10.
				// Random.Range with ints excludes the maximum.
				UniqueObjectManager.DestroyObject( UniqueObjectManager.CreatedObjects[Random.Range (0, UniqueObjectManager.CreatedObjects.Count)] );
			}
			// Create a prefab object
			else
			{
				// An empty Prefabs array makes this index throw. Spawn points lie within radius 10
				// of the origin.
				UniqueObjectManager.InstantiatePrefab( UniqueObjectManager.Prefabs[Random.Range( 0, UniqueObjectManager.Prefabs.Length )].name, Random.insideUnitSphere * 10, Random.rotation);
			}
			yield return new WaitForSeconds(runEverySeconds);
		}
	}
	// Make a randomly created prefab child of some other randomly created prefab
	public IEnumerator MakeChildRoutine(float delaySeconds, float runEverySeconds) 
	{
		
		yield return new WaitForSeconds(delaySeconds);
		
		while (true)
		{
			if ( UniqueObjectManager.CreatedObjects.Count > 4 )
			{
				// Starting the range at 1 means the first object is never made its own parent.
				UniqueObjectManager.CreatedObjects[0].transform.parent = UniqueObjectManager.CreatedObjects[Random.Range(1, UniqueObjectManager.CreatedObjects.Count)].transform;
			}
			yield return new WaitForSeconds(runEverySeconds);
		}
	}
	// Randomly scale a randomly selected object from the scene
	public IEnumerator ScaleRoutine(float delaySeconds, float runEverySeconds) 
	{
		
		yield return new WaitForSeconds(delaySeconds);
		
		while (true)
		{
			// Components can be negative or near zero, so objects may end up mirrored or
			// flattened.
			UniqueObjectManager.SceneObjects[Random.Range(0, UniqueObjectManager.SceneObjects.Length)].transform.localScale = Random.insideUnitSphere;
			yield return new WaitForSeconds(runEverySeconds);
		}
	}
}
