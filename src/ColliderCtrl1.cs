/*
 * Keeps a player's scene object in step with its game entity. It subscribes in Awake to entity
 * groups and reacts when that entity's position, direction, health, home state, rank, capture
 * count, slow-down prop or invincibility changes, then unsubscribes in OnDestroy. Group events
 * fire for every player, so each handler first matches the entity against this object's own.
 * Handlers cache the position and target direction, and Update applies them each frame, easing the
 * direction and writing it back to the entity. Collisions hand prop types to the entity and decide
 * player deaths, and other players get floating name and rank labels.
 */
using UnityEngine;
using System.Collections;
using Entitas;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using System.Globalization;

public class ColliderCtrl1 : MonoBehaviour
{
	public LayerType layerType;
	private Vector3 vec = Vector3.zero;
	public TrailRenderer line;
	public Renderer mRenderer;
	public GameObject NameGameObject;
	private TextMesh nameText;
	public GameObject RankGo;
	private SpriteRenderer sr;
	public List<Sprite> rankIconList;

	public GameObject speedDownGo;
	public ParticleSystem speedDownPs;

	public int id;
	private Contexts ctx;
	private GameEntity ownEntity;

	int minX, maxX, minY, maxY; 
	/// <summary>
	/// direction is the heading Update currently applies, and nextDirection is the target it eases
	/// towards; driectionUpdate sets both.
	/// </summary>
	private Vector2 direction = Vector2.zero;
	private Vector2 nextDirection = Vector2.zero;

	/// <summary>
	/// Offsets added to the player's position each frame to place the name label and the rank icon;
	/// the -0.5 z puts them at a lower z than the player's 1.5.
	/// </summary>
	private Vector3 upPosition = Vector3.up * 0.65f + Vector3.back * 0.5f; 
	private Vector3 rankUIPos = Vector3.up * 0.4f + Vector3.back * 0.5f; 
	/// <summary>
	/// Scales the per-frame Lerp toward nextDirection in Update; Awake replaces it with the
	/// configured minimum radius value.
	/// </summary>
	private float MinRotaRadius = 10;

	/// <summary>
	/// UpdateInvincibleTrailLine indexes this with a value taken modulo 8, so it needs at least
	/// eight entries.
	/// </summary>
	public Color[] invincibleColors;

	/// <summary>
	/// Indexed by path color id for VIP players whose vipSuitIndex is below 4, and by vipSuitIndex
	/// for their death effect.
	/// </summary>
	public Color[] vipsColors;

	private GameObject deathEffect;

	public Sprite[] countrySprites;
	private bool isAi = false;

	public ParticleSystem[] ps_death;
	public Renderer[] render_death;

	public Renderer parRenderer;
	public ParticleSystem ps;
	/// <summary>
	/// Indexed by (pathColor id % 100) - 1, so an id ending in 01 maps to the first entry; for
	/// example, id 203 gives index 2.
	/// </summary>
	public Color[] colors;

	private Color pathColor;
	private int invincibleIndex;

	/// <summary>
	/// Latest target position, written by moveUpdate and applied to the transform in Update while
	/// GameCtrl.gameStatus is true.
	/// </summary>
	private Vector3 position;
	private Rigidbody rigidBody;
	/// <summary>
	/// Per-suit particle objects for VIP players; activePs shows at most the one at a given index.
	/// </summary>
	public List<GameObject> ps_transform;


	/// <summary>
	/// Handlers are attached with the same matchers that OnDestroy uses to remove them; each group
	/// reports changes for all players, not only this one.
	/// </summary>
	void Awake(){
		ownEntity = gameObject.GetEntity();
		ctx = Contexts.sharedInstance;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerInHome)).OnEntityUpdated += lineUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth)).OnEntityUpdated += HealthUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Position)).OnEntityUpdated += moveUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NextDirection)).OnEntityUpdated += driectionUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Rank, GameMatcher.ID)).OnEntityUpdated += RankUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Rank, GameMatcher.ID)).OnEntityAdded += RankAdd;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.SignCount)).OnEntityUpdated += SignVoiceUpdate;

		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PropSpeedDown)).OnEntityAdded += AddSpeedDown;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PropSpeedDown)).OnEntityRemoved += RemoveSpeedDown;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Invincible)).OnEntityRemoved += RemoveInvincible;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.InvicibleCD)).OnEntityUpdated += UpdateInvincible;
		 
		// Parsed with the invariant culture so a decimal point reads the same under any device
		// locale.
		MinRotaRadius = float.Parse(MyinfoData.getMinRotaRadiusConfigure().MinRadius, CultureInfo.InvariantCulture);

		deathEffect = Resources.Load<GameObject>("siwang");
	}

	/// <summary>
	/// Shows the slow-down area when this player gains the component, scaling its local size to the
	/// prop radius.
	/// </summary>
	void AddSpeedDown (IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		if (entity == ownEntity) {
			speedDownGo.SetActive (true);
			speedDownPs.Play ();
			speedDownGo.transform.localScale = Vector3.one * entity.propSpeedDown.radius;
		}
	}

	void RemoveSpeedDown(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		if (entity == ownEntity) {
			speedDownGo.SetActive (false);
			speedDownPs.Stop ();
		}
	}

    /// <summary>
    /// Plays the capture sound only for the local player, whose ID equals MyinfoData.ID, and only
    /// when the count is above zero, at the stored audio volume.
    /// </summary>
    void SignVoiceUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == ownEntity.iD.id && entity.iD.id == MyinfoData.ID && entity.signCount.value>0) {

            MasterAudio.PlaySound3DAtVector3AndForget("Capturing", Vector3.zero,GlobalPersistanceData.Instance.AudioValue.Value);
        }
    }

	/// <summary>
	/// When invincibility ends, this restores the trail and body tint to the entity's normal path
	/// color.
	/// </summary>
	void RemoveInvincible(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		if (entity == ownEntity) { 
			ChangeToNormal (gameObject.GetEntity().pathColor.id, gameObject.GetEntity().isHeadTransform);
		}
	}
	/// <summary>
	/// Each tick of the invincibility countdown re-picks the flashing color while the entity is
	/// still invincible.
	/// </summary>
	void UpdateInvincible(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if (entity == ownEntity && entity.isInvincible) { 
			UpdateInvincibleTrailLine ();
		}
	}

	/// <summary>
	/// Start runs after Awake, so the entity link and contexts are available. id must be set before
	/// AddRank, which names the rank object with it, and before rank events compare against it.
	/// </summary>
	void Start(){
		id = gameObject.GetEntity().iD.id;
		AddName ();
		// A rank object assigned in the inspector is kept; otherwise AddRank creates one for
		// players other than the local one.
		if (RankGo == null) {
			AddRank ();
		} 
		initTrailLine (gameObject.GetEntity().pathColor.id, gameObject.GetEntity().isHeadTransform);
		initPar();
		if (gameObject.GetEntity().isAI) {
			isAi = true;
		}
	}

	/// <summary>
	/// While GameCtrl.gameStatus is true, the transform follows the position cached by moveUpdate;
	/// otherwise it reads the entity position directly. z is pinned to 1.5 in both cases.
	/// </summary>
	void Update(){
		if (GameCtrl.gameStatus) {
			if (position.z != 1.5f) {
				position.z = 1.5f;
			}
			transform.position = position;
		} else {
			if (ownEntity != null) {
				position = ownEntity.position.value;
				position.z = 1.5f;
				transform.position = position;
			}
		}
		if (NameGameObject != null) {
			NameGameObject.transform.position = transform.position + upPosition;
		}

		if (RankGo != null) {
			RankGo.transform.position = transform.position + rankUIPos;
		}

		// Eases toward the target with factor deltaTime*MinRotaRadius. For example, at 60 FPS and
		// a value of 10, each frame moves about a sixth of the way before normalizing. The result
		// is pushed back to the entity so movement uses the smoothed heading.
		if (direction != nextDirection) {
			direction = Vector2.Lerp(direction, nextDirection, Time.deltaTime * MinRotaRadius).normalized;
			ownEntity.ReplaceDirection (direction);
		}
        //因为死的特效附属在角色物体上向上超出视野范围 这里让这读取坐标
		ps_death[0].transform.rotation = Quaternion.identity;
		// The slow-down area is also held unrotated while the player turns.
		speedDownGo.transform.rotation	= Quaternion.identity;
    }

	/// <summary>
	/// Removes every handler added in Awake, because the shared groups outlive this object. The
	/// name and rank labels are not children of this object, so they are destroyed explicitly.
	/// </summary>
	void OnDestroy(){
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PlayerInHome)).OnEntityUpdated -= lineUpdate;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth)).OnEntityUpdated -= HealthUpdate;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Position)).OnEntityUpdated -= moveUpdate;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NextDirection)).OnEntityUpdated -= driectionUpdate;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Rank, GameMatcher.ID)).OnEntityUpdated -= RankUpdate;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Rank, GameMatcher.ID)).OnEntityAdded -= RankAdd;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.SignCount)).OnEntityUpdated -= SignVoiceUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PropSpeedDown)).OnEntityAdded -= AddSpeedDown;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.PropSpeedDown)).OnEntityRemoved -= RemoveSpeedDown;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Invincible)).OnEntityRemoved -= RemoveInvincible;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.InvicibleCD)).OnEntityUpdated -= UpdateInvincible;

		if (NameGameObject != null) {
			Object.Destroy (NameGameObject);
		}
		if (RankGo != null) {
			Object.Destroy (RankGo);
		}
	}

	/// <summary>
	/// Only the Player layer acts here; the Prop and Wall layers do nothing.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		GameEntity self = gameObject.GetEntity ();
		GameEntity collider = collision.gameObject.GetEntity ();
		switch (layerType) {
		case LayerType.Player:
			if (collider != null) {

				// Touching a prop copies a matching type onto the player. The prop is marked for
				// destruction in every case, even when its type matches none of the cases.
				if (collider.isProp) {
					switch (collider.propType.type) {
					case PropType.Bigger:
						self.ReplacePropType (PropType.Bigger);
						break;
					case PropType.Shield:
						self.ReplacePropType (PropType.Shield);
						break;
					case PropType.SpeedDown:
						self.ReplacePropType (PropType.SpeedDown);
						break;
					case PropType.SpeedUp:
						self.ReplacePropType (PropType.SpeedUp);
						break;
					}
					collider.isDestroy = true;
					break;
				} else if (collider.isPlayer) {
					// Both players must be alive. The other player dies if it is outside home.
					// Only if it was spared can this player die, when outside home, because the
					// second test rereads the noHealth value the first may have just set. The
					// surviving player's kill count rises by one.
					if (!collider.noHealth.noHealth && !self.noHealth.noHealth && !collider.playerInHome.value) {
						collider.ReplaceNoHealth (true);
						collider.ReplaceKillByWho (self.iD.id, self.name.name);
						self.ReplaceKillCount (self.killCount.value + 1);
					}

					if (!collider.noHealth.noHealth && !self.noHealth.noHealth && !self.playerInHome.value) {
						self.ReplaceNoHealth (true);
						self.ReplaceKillByWho (collider.iD.id, collider.name.name);
						collider.ReplaceKillCount (collider.killCount.value + 1);
					}

				}
			}
			break;
		case LayerType.Prop:
			break;
		case LayerType.Wall:
			break;
		}
	}

		
	/// <summary>
	/// Only other players get a floating label, so NameGameObject stays null for the local player
	/// unless it is assigned in the inspector.
	/// </summary>
	private void AddName(){
		if (gameObject.GetEntity ().iD.id != MyinfoData.ID) {
			NameGameObject = Instantiate (Resources.Load<GameObject> ("NamePrefab"));
			var nameGo = NameGameObject.gameObject.transform.Find("name");
			nameText = nameGo.GetComponent<TextMesh>();
			nameText.text = gameObject.GetEntity ().name.name;
			
			float width = nameGo.gameObject.GetComponent<Renderer> ().bounds.size.x;
			
			var country = gameObject.GetEntity ().country.country;
			// Country codes outside the sprite array fall back to the first flag sprite.
			if (country < 0 || country >= countrySprites.Length) {
				country = 0;
			}
			var countryGo = NameGameObject.gameObject.transform.Find("country");
			Vector3 countryPosition = countryGo.position;
			// Places the flag left of the centered name by half the rendered text width plus a
			// 0.075 gap; for example, a width of 1.0 gives x = -0.575.
			countryPosition.x = -width / 2f  - 0.075f;
			countryGo.position = countryPosition;
			countryGo.GetComponent<SpriteRenderer>().sprite = countrySprites[country];
		}
	}

	/// <summary>
	/// Ranks 3 and below show the matching icon, and any higher rank hides the object. Nothing
	/// happens when no rank object exists, as for the local player.
	/// </summary>
	void RankAdd(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		if (RankGo == null) {
			return;
		}
		if (entity.iD.id == id) {
			if (entity.rank.rank > 3) {
				RankGo.SetActive (false);
			} else {
				sr.sprite = GetRankIcon (entity.rank.rank);
				RankGo.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Applies the same rule as RankAdd whenever the rank changes.
	/// </summary>
	void RankUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if (RankGo == null) {
			return;
		}
		if (entity.iD.id == id) {
			if (entity.rank.rank > 3) {
				RankGo.SetActive (false);
			} else {
				sr.sprite = GetRankIcon (entity.rank.rank);
				RankGo.SetActive (true);
			}
		}

	}

	/// <summary>
	/// The object starts hidden until a rank event shows it and is parented under the shared
	/// RankUIs object. Update moves it above the player each frame.
	/// </summary>
	private void AddRank()
	{
		if (gameObject.GetEntity ().iD.id != MyinfoData.ID) {
			RankGo = Instantiate (Resources.Load<GameObject> ("RankPrefab"));
			sr = RankGo.GetComponent<SpriteRenderer> ();
            RankGo.SetActive (false);
			RankGo.transform.parent = GlobalPersistanceData.RankUIs.transform;
			RankGo.name = "Rank" + id;
		}
	}

	/// <summary>
	/// Matches a sprite whose name is the rank's decimal text; for example, rank 2 matches a sprite
	/// named "2". If several sprites match, the last one wins.
	/// </summary>
	private Sprite GetRankIcon(int rank)
	{
		Sprite result = new Sprite();
		for (int i = 0; i < rankIconList.Count; i++) {
			if (rankIconList [i].name == rank.ToString ()) {
				result = rankIconList [i];
			}
		}
		return result;
	}

	/// <summary>
	/// Waits five frames, then opens the revive UI for the local player and flags AI players for
	/// rebuilding.
	/// </summary>
	private IEnumerator waitRebuild(GameEntity entity)
	{
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		if (entity.iD.id == MyinfoData.ID) {
            GameEvent.evtGameCtrl.Invoke(GameStatusType.gotoReviveUI);
        }
		if (entity.isAI) {
			entity.isAIRebuild = true;
		}
	}

	/// <summary>
	/// Alpha is forced to 1 so the death effect is opaque whatever the source color's alpha. The
	/// tint goes to each renderer's material and to each particle system's start color.
	/// </summary>
	private void SetDeathEffectColor(Color color)
	{
		color.a = 1f;
		for (int i = 0; i < render_death.Length; i++) {
			render_death [i].material.SetColor ("_TintColor", color);
		}

		for (int i = 0; i < ps_death.Length; i++) {
			ParticleSystem.MainModule ma = ps_death[i].main;
			ma.startColor = color;
		}
	}

	private void PlayDeathEffect()
	{
		for (int i = 0; i < ps_death.Length; i++) {
			ps_death [i].Play ();
		}
	}

	private IEnumerator ResetRotate()
	{
		while (true) {
            
        }
	}

	/// <summary>
	/// Activates only the entry at index and deactivates the rest; -1, or any index outside the
	/// list, hides them all.
	/// </summary>
	private void activePs(int index)
	{
		for (int i = 0; i < ps_transform.Count; i++) {
			if (i == index) {
				ps_transform [i].SetActive (true);
			} else {
				ps_transform [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// VIP players with a suit index below 4 show their suit's particle object in place of the path
	/// particle. All other players hide every suit object and play the path particle textured with
	/// their path sprite, or hide it when pathID is -1.
	/// </summary>
	private void initPar()
	{
		GameEntity entity = gameObject.GetEntity ();
		if (entity.isHeadTransform && entity.vipSuitIndex.value < 4) {
			ps.gameObject.SetActive (false);
			activePs(entity.vipSuitIndex.value);
		} else {
			activePs (-1);
			if (gameObject.GetEntity ().pathID.value == -1) {
				ps.gameObject.SetActive (false);
			} else {
				ps.gameObject.SetActive (true);
				parRenderer.material.mainTexture = gameObject.GetEntity ().pathID.sprite.texture;
				ps.Play ();	
			}
		}
	}

	/// <summary>
	/// Copies both the target heading and the current heading from this player's entity so Update
	/// eases from one to the other. An entity without an ID is logged and ignored.
	/// </summary>
	private void driectionUpdate (IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if (ownEntity == null) {
			ownEntity = gameObject.GetEntity ();
		}
		if (entity.hasID==false) { 
			Debug.LogError("entity "+entity.hasID);
			return;
		}
		if (ownEntity.hasID==false) { 
			return;
		}

		if (entity.iD.id == ownEntity.iD.id) {
			nextDirection = entity.nextDirection.nextDirc;
			direction = entity.direction.dirc;
		}
	}

	/// <summary>
	/// Sets the body tint and trail colors from the path color, then clears and hides the trail;
	/// lineUpdate shows it again once the player leaves home.
	/// </summary>
	private void initTrailLine(int pathColorID,bool isvip)
	{
		invincibleIndex = 0;
		if (isvip && gameObject.GetEntity ().vipSuitIndex.value < 4) {
			pathColor = vipsColors [pathColorID];
		} else {
			pathColor = colors [(pathColorID % 100) - 1];
		}
		mRenderer.material.SetColor ("_TintColor", pathColor);
		line.Clear ();
		line.gameObject.SetActive (false);
		line.startColor = pathColor;
		line.endColor = pathColor;
	}

	/// <summary>
	/// Uses the same color choice as initTrailLine but leaves the trail's points and visibility
	/// untouched, so an active trail keeps drawing.
	/// </summary>
	private void ChangeToNormal(int pathColorID,bool isvip)
	{
		if (isvip && gameObject.GetEntity ().vipSuitIndex.value < 4) {
			pathColor = vipsColors [pathColorID];
		} else {
			pathColor = colors [(pathColorID % 100) - 1];
		}
		mRenderer.material.SetColor ("_TintColor", pathColor);
		line.startColor = pathColor;
		line.endColor = pathColor;
	}

	private void UpdateInvincibleTrailLine()
	{
		// Gives the frames elapsed since invincibility began: total frames (configured time times
		// FPS) minus the remaining countdown. For example, with time 5, 60 FPS, countdown 200 and
		// period 10: (300 - 200) / 10 = 10, and 10 % 8 gives index 2.
		int time = MyinfoData.GetInvincibleTime () * (int)FPSCtrl.FPS - ownEntity.invicibleCD.value;
		int index=(time / MyinfoData.GetInvincibleEffect ()) % 8; //自保时间*效果变幻频率
		pathColor = invincibleColors [index];
		mRenderer.material.SetColor ("_TintColor", pathColor);
		line.startColor =pathColor;
		line.endColor =pathColor;
	}

	/// <summary>
	/// Entering home clears and hides the trail. A change while outside home starts a fresh,
	/// visible trail, but only while the player is alive.
	/// </summary>
	void lineUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if (ownEntity == null) {
			ownEntity = gameObject.GetEntity ();
		}

		if (entity.iD.id == ownEntity.iD.id) {
			if (entity.playerInHome.value) {
				line.Clear ();
				line.gameObject.SetActive (false);
			} else if (ownEntity.hasNoHealth && !ownEntity.noHealth.noHealth) {
				line.Clear ();
				line.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Caches the new position only for a living player, so while the game runs a dead player's
	/// object stays where it died.
	/// </summary>
	void moveUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if (ownEntity == null) {
			ownEntity = gameObject.GetEntity ();
		}
		
		if (entity.hasID==false || ownEntity.hasID==false) { return;}
		if (entity.iD.id == ownEntity.iD.id && !entity.noHealth.noHealth) {
			position = entity.position.value;
			position.z = 1.5f;
		}	
	}

	/// <summary>
	/// On death this hides the trail, particles and labels, releases any slow-down the player
	/// imposed, and plays the death effect in the player's color. On revival it defers restoring
	/// the particles and name to waitSetActive.
	/// </summary>
	void HealthUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
	{
		if (ownEntity == null) {
			ownEntity = gameObject.GetEntity ();
		}
        if (entity.hasID==false || ownEntity.hasID==false){ return; }
        if (entity.iD.id == ownEntity.iD.id) {
			if (entity.noHealth.noHealth) {
				line.gameObject.SetActive (false);
				ps.gameObject.SetActive (false);
				activePs (-1);
				if (NameGameObject != null) {
					NameGameObject.SetActive (false);
				}
				if (RankGo != null) {
					RankGo.SetActive (false);
				}

				// Gives back the speed taken from each slowed entity and clears its slowed mark
				// before removing the prop, so the slowed entities recover when this player dies.
				if (entity.hasPropSpeedDown) {
					for (int i = 0; i < entity.propSpeedDown.otherEntites.Count; i++) {
						if (entity.propSpeedDown.otherEntites [i].hasInPropSpeedDown) {
							entity.propSpeedDown.otherEntites [i].speed.speed += entity.propSpeedDown.downSpeed;
							entity.propSpeedDown.otherEntites [i].RemoveInPropSpeedDown ();
						}
					}
					entity.RemovePropSpeedDown ();
					entity.ReplacePropType (PropType.None);
				}

				// Mirrors the trail color choice, except that VIP colors are indexed by suit index
				// here rather than by path color id.
				if (entity.isHeadTransform && entity.vipSuitIndex.value < 4) {
					SetDeathEffectColor (vipsColors [entity.vipSuitIndex.value]);
				} else {
					SetDeathEffectColor (colors [(entity.pathColor.id % 100) - 1]);
				}
				PlayDeathEffect ();
			} else {
                StartCoroutine ("waitSetActive", entity);
			}
		}
	}

	/// <summary>
	/// Waits two frames, then checks health again, so a player that died in between stays hidden.
	/// </summary>
	private IEnumerator waitSetActive( GameEntity entity)
	{
		yield return null;
		yield return null;
		if (!entity.noHealth.noHealth) {
			initPar ();
			if (NameGameObject != null) {
				NameGameObject.SetActive (true);
			}

		}
	}
}
