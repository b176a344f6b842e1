/*
 * Keeps a UI marker just ahead of the local player and rotated to its heading by listening to
 * group update events on the player's Position and Direction.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public class DirctUICtrl : MonoBehaviour
{
	public RectTransform rectT;
	public CanvasGroup cg;
	private Contexts ctx;


	// Use this for initialization
	void Start()
	{
		ctx = Contexts.sharedInstance;
		// Handlers fire on every component replace of any player, and each one filters to the
		// local ID.
		ctx.game.GetGroup( GameMatcher.AllOf( GameMatcher.Player , GameMatcher.Position ) ).OnEntityUpdated += UpdatePos;
		ctx.game.GetGroup( GameMatcher.AllOf( GameMatcher.Player , GameMatcher.Direction ) ).OnEntityUpdated += UpdateDir;
	}

	void OnDestroy()
	{
		// Entitas caches groups per matcher, so these are the same groups subscribed in Start.
		ctx.game.GetGroup( GameMatcher.AllOf( GameMatcher.Player , GameMatcher.Position ) ).OnEntityUpdated -= UpdatePos;
		ctx.game.GetGroup( GameMatcher.AllOf( GameMatcher.Player , GameMatcher.Direction ) ).OnEntityUpdated -= UpdateDir;
	}

	void UpdateDir( IGroup<GameEntity> group , GameEntity entity , int index , IComponent previousComponent , IComponent newComponent )
	{
		if ( entity.iD.id == MyinfoData.ID )
		{
			// Rotation is the negated signed angle from up; for a heading to the left VectorAngle
			// returns -90, so the marker turns +90 degrees about z and points left.
			rectT.localRotation = Quaternion.Euler( new Vector3( 0 , 0 , -VectorAngle( Vector2.up , entity.direction.dirc ) ) );
		}
	}

	void UpdatePos( IGroup<GameEntity> group , GameEntity entity , int index , IComponent previousComponent , IComponent newComponent )
	{
		if ( entity.iD.id == MyinfoData.ID )
		{
			// Placed 0.4 world units ahead along the heading, then converted to screen space for
			// the RectTransform.
			rectT.position = Camera.main.WorldToScreenPoint( new Vector3( entity.position.value.x ,entity.position.value.y ) + entity.direction.dirc.normalized * 0.4f);
		}
	}
	float VectorAngle( Vector2 from , Vector2 to )
	{
		float angle;
		Vector3 cross = Vector3.Cross( from , to );
		angle = Vector2.Angle( from , to );
		// A positive cross z means 'to' lies counterclockwise of 'from', and that case is returned
		// negative.
		return cross.z > 0 ? -angle : angle;
	}

	void Show()
	{
		cg.alpha = 1f;
	}

	void Hide()
	{
		cg.alpha = 0f;
	}
}
