using UnityEngine;

/// <summary>
/// One hex cell of the map grid. A struct: cells are read as copies, changed, and written back with
/// MapTools.setMapsStatus/setMapesStatus.
/// </summary>
public struct Map
{
	/// <summary>
	/// Sequential id given when the grid is built; MapTools.nullMap has -1000.
	/// </summary>
	public int mapID;
	/// <summary>
	/// Grid column and row.
	/// </summary>
	public Vector2 mapPosition;
	/// <summary>
	/// Centre of the cell in the world.
	/// </summary>
	public Vector3 worldPosition;
	/// <summary>
	/// Cell state, one of the MapType codes (0 only for MapTools.nullMap).
	/// </summary>
	public int mapType;
	/// <summary>
	/// Id of the player whose trail lies on the cell, 0 for none.
	/// </summary>
	public int signID;
	/// <summary>
	/// Id of the player who owns the cell, 0 for none.
	/// </summary>
	public int captureID;
	/// <summary>
	/// Previous owner, while its overlay fades out; 0 for none.
	/// </summary>
	public int lastCaptureID;
	public float signScale;
	public float targetSignScale;
	public float captureScale;
	public float targetCaptureScale;
	/// <summary>
	/// Flood-fill mark of the enclosure fill: 0 candidate, 1 not a candidate.
	/// </summary>
	public int type;
	/// <summary>
	/// Rotation in degrees of the single wall sprite.
	/// </summary>
	public float wallAngle;
	/// <summary>
	/// Wall cell that draws the single wall sprite.
	/// </summary>
	public bool wallSingle;
}

/// <summary>
/// Codes of Map.mapType. Int constants, not an enum: the code mixes them with int literals. Two
/// name families share the codes.
/// </summary>
public static class MapType
{
	/// <summary>
	/// Free land.
	/// </summary>
	public const int baseMap = 1;
	public const int originalLand = 1;
	/// <summary>
	/// Territory of captureID.
	/// </summary>
	public const int capture = 2;
	public const int capturePoint = 2;
	/// <summary>
	/// Trail of signID on free land.
	/// </summary>
	public const int sign = 3;
	public const int signPoint = 3;
	/// <summary>
	/// Trail of signID over the territory of captureID.
	/// </summary>
	public const int signPath = 4;
	public const int mixedPoint = 4;
	public const int wall = 5;
	/// <summary>
	/// Gas zone.
	/// </summary>
	public const int Gas = 6;
}
