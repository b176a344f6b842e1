using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Eases a player's direction toward its NextDirection over several frames, instead of turning in
/// one step.
/// </summary>
public class NextDirctCtrl:MonoBehaviour{
	private Contexts ctx;
	private Entitas.IGroup<GameEntity> players;
	private Dictionary<GameEntity, Coroutine> lerps = new Dictionary<GameEntity, Coroutine> ();

	void  Awake ()
	{
		ctx = Contexts.sharedInstance;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NextDirection)).OnEntityUpdated += DirectionUpdate;
	}

	/// <summary>
	/// This fires on any update to a player's NextDirection. The easing last started for that
	/// player is stopped before a new one starts, so only one eases each player.
	/// </summary>
	void DirectionUpdate(Entitas.IGroup<GameEntity> group, GameEntity entity, int index, Entitas.IComponent previousComponent, Entitas.IComponent newComponent)
	{
		Coroutine running;
		if (lerps.TryGetValue (entity, out running)) {
			StopCoroutine (running);
		}
		lerps [entity] = StartCoroutine (DirecLerp (entity));
	}

	IEnumerator DirecLerp(GameEntity entity)
	{
		Vector3 dirc = entity.direction.dirc;
		while (true) {
			// The lerp factor is deltaTime * 2. At 60 fps that is about 0.033 per frame, so the
			// remaining angle shrinks by roughly 3% each frame.
			dirc = Vector3.Lerp (dirc, entity.nextDirection.nextDirc, Time.deltaTime * 2f);
			entity.ReplaceDirection(dirc);
			// When within 2 degrees, it snaps exactly onto the target so the loop ends instead of
			// approaching forever.
			if (Vector3.Angle (dirc, entity.nextDirection.nextDirc) < 2f) {
				dirc = entity.nextDirection.nextDirc;
				entity.ReplaceDirection(dirc);
				yield break;
			}
			yield return null;
		}
	}

	void OnDestroy ()
	{
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NextDirection)).OnEntityUpdated -= DirectionUpdate;
	}
}
