/*
 * Fills ES2TypeManager.types, a dictionary keyed by System.Type, with one serializer object per
 * supported type. These cover Unity value and asset types, C# primitives, and this project's own
 * types. It then sets ES2.initialised. Init runs in Awake, in both play and edit mode. The hosting
 * GameObject destroys itself in Start, but the static dictionary outlives it. Each call to Init
 * replaces the whole dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This attribute makes Awake and Start run in the editor outside play mode too, so the type list
/// is also registered while editing.
/// </summary>
[ExecuteInEditMode]
public class ES2Init : MonoBehaviour
{
	public void Awake()
	{
		Init();
	}
	
	public void Start()
	{
		// Destroy cannot be used in edit mode, so the editor path uses DestroyImmediate. At
		// runtime the deferred Destroy is used.
		if(Application.isEditor)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	// If you reinitialise after serialization has started previous values will be lost.
	public static void Init()
	{
		// Initialize the type list.
		ES2TypeManager.types = new Dictionary<System.Type, ES2Type>();
		// Dictionary.Add throws on a duplicate key, so each type may be registered only once here.
		// Supporting a new type means adding one line to this list.
		ES2TypeManager.types.Add(typeof(Vector2), new ES2_Vector2());
		ES2TypeManager.types.Add(typeof(Vector3), new ES2_Vector3());
		ES2TypeManager.types.Add(typeof(Vector4), new ES2_Vector4());
		ES2TypeManager.types.Add(typeof(Texture2D), new ES2_Texture2D());
		ES2TypeManager.types.Add(typeof(Quaternion), new ES2_Quaternion());
		ES2TypeManager.types.Add(typeof(Mesh), new ES2_Mesh());
		ES2TypeManager.types.Add(typeof(Color), new ES2_Color());
		ES2TypeManager.types.Add(typeof(Color32), new ES2_Color32());
		ES2TypeManager.types.Add(typeof(Material), new ES2_Material());
		ES2TypeManager.types.Add(typeof(Rect), new ES2_Rect());
		ES2TypeManager.types.Add(typeof(Bounds), new ES2_Bounds());
		ES2TypeManager.types.Add(typeof(Transform), new ES2_Transform());
		ES2TypeManager.types.Add(typeof(BoxCollider), new ES2_BoxCollider());
		ES2TypeManager.types.Add(typeof(CapsuleCollider), new ES2_CapsuleCollider());
		ES2TypeManager.types.Add(typeof(SphereCollider), new ES2_SphereCollider());
		ES2TypeManager.types.Add(typeof(MeshCollider), new ES2_MeshCollider());
		ES2TypeManager.types.Add(typeof(bool), new ES2_bool());
		ES2TypeManager.types.Add(typeof(byte), new ES2_byte());
		ES2TypeManager.types.Add(typeof(char), new ES2_char());
		ES2TypeManager.types.Add(typeof(decimal), new ES2_decimal());
		ES2TypeManager.types.Add(typeof(double), new ES2_double());
		ES2TypeManager.types.Add(typeof(float), new ES2_float());
		ES2TypeManager.types.Add(typeof(int), new ES2_int());
		ES2TypeManager.types.Add(typeof(long), new ES2_long());
		ES2TypeManager.types.Add(typeof(short), new ES2_short());
		ES2TypeManager.types.Add(typeof(string), new ES2_string());
		ES2TypeManager.types.Add(typeof(uint), new ES2_uint());
		ES2TypeManager.types.Add(typeof(ulong), new ES2_ulong());
		ES2TypeManager.types.Add(typeof(ushort), new ES2_ushort());
		// The key is System.Enum itself, not any particular enum type.
		ES2TypeManager.types.Add(typeof(System.Enum), new ES2_Enum());
		ES2TypeManager.types.Add(typeof(Matrix4x4), new ES2_Matrix4x4());
		ES2TypeManager.types.Add(typeof(BoneWeight), new ES2_BoneWeight());
		ES2TypeManager.types.Add(typeof(sbyte), new ES2_sbyte());
		ES2TypeManager.types.Add(typeof(GradientAlphaKey), new ES2_GradientAlphaKey());
		ES2TypeManager.types.Add(typeof(GradientColorKey), new ES2_GradientColorKey());
		ES2TypeManager.types.Add(typeof(Gradient), new ES2_Gradient());
		ES2TypeManager.types.Add(typeof(Sprite), new ES2_Sprite());
		ES2TypeManager.types.Add(typeof(ES2AutoSaveManager), new ES2_ES2AutoSaveManager());
		ES2TypeManager.types.Add(typeof(System.DateTime), new ES2_DateTime());
		ES2TypeManager.types.Add(typeof(PolygonCollider2D), new ES2_PolygonCollider2D());
		ES2TypeManager.types.Add(typeof(object), new ES2_object());
		ES2TypeManager.types.Add(typeof(Texture), new ES2_Texture());
		ES2TypeManager.types.Add(typeof(AudioClip), new ES2_AudioClip());
		// From here to the end, project-specific types are paired with their ES2UserType_
		// serializers.
		ES2TypeManager.types.Add(typeof(AreaSkin), new ES2UserType_AreaSkin());
		ES2TypeManager.types.Add(typeof(CameraCtrl), new ES2UserType_CameraCtrl());
		ES2TypeManager.types.Add(typeof(GlobalPersistanceData), new ES2UserType_GlobalPersistanceData());
		ES2TypeManager.types.Add(typeof(HeadSkin), new ES2UserType_HeadSkin());
		ES2TypeManager.types.Add(typeof(MissionStatuDic), new ES2UserType_MissionStatuDic());
		ES2TypeManager.types.Add(typeof(MissionStatuInfo), new ES2UserType_MissionStatuInfo());
		ES2TypeManager.types.Add(typeof(PathSkin), new ES2UserType_PathSkin());
		ES2TypeManager.types.Add(typeof(SignAward), new ES2UserType_SignAward());
		ES2TypeManager.types.Add(typeof(MissionOrder), new ES2UserType_MissionOrder());

		// This is reached only if every Add above succeeded. If one throws, the flag stays unset.
		ES2.initialised = true;
	}
}
