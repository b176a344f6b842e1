/*
 * Spawns a batch of moving pickup entities, each with a pooled GameObject, whenever a creator
 * entity's AICurrentTick countdown reaches zero, and only while the current game mode is Props.
 * CreatePropTickSystem counts that tick down, and its replace at zero is what triggers the
 * collector here; Filter rejects collected entities whose tick is still positive. Execute asks
 * MapTools for spawn points and picks a type for each point. It then builds the entity, spawns and
 * links the matching prefab, and restarts the creator's countdown from its AITick value.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;
using UniRx;
using System.Globalization;

/// <summary>
/// Prop system.
/// 道具系统： 创建道具系统--道具tick系统-道具大小系统-道具方向系统-道具绘图系统-道具移动系统-道具选择系统-护盾道具系统
/// -- 减速道具系统-加速道具系统
/// </summary>
public class CreatePropSystem : ReactiveSystem<GameEntity>
{
	private Contexts ctx;
	/// <summary>
	/// The four prefabs are loaded once in the constructor; GO holds the most recently spawned
	/// instance and is shared between CreatGameObject calls.
	/// </summary>
	GameObject shield, speedUp, speedDown, bigger, GO;
	/// <summary>
	/// Mirrors whether the observed game mode is Props; Execute returns at once while it is false.
	/// </summary>
	bool prop;
	/// <summary>
	/// Pool of type codes that getRandomNum draws from without replacement; initRandomNum refills
	/// it before each batch.
	/// </summary>
	List<int> randomNum = new List<int>();

	public CreatePropSystem(Contexts ctx) : base(ctx.game)
	{

		// Sets prop from each mode value the observable emits, true for Props and false for any
		// other mode.
		GlobalPersistanceData.Instance.CurrentGameModel.Subscribe((x) =>
		{
			if (x == GameModel.Props)
			{
				prop = true;
			}
			else
			{
				prop = false;
			}
		});

		// Prefabs are resolved by name from a Resources folder; Resources.Load returns null when
		// no asset matches.
		this.ctx = ctx; shield = Resources.Load<GameObject>("Shield"); speedUp = Resources.Load<GameObject>("SpeedUp");
		speedDown = Resources.Load<GameObject>("SpeedDown"); bigger = Resources.Load<GameObject>("Bigger");
	}

	protected override void Execute(List<GameEntity> entities)
	{
		if (!prop)
		{
			return;
		}

		foreach (GameEntity playerEntity in entities)
		{
			// Spawn points are recomputed for every triggering entity, so each one yields a full
			// batch of props.
			MapTools.instance.initPropPosition();
			List<Vector2> PropList = MapTools.instance.GetPropList();
			initRandomNum();
			for (int i = 0; i < PropList.Count; i++)
			{
				GameEntity propEntity = ctx.game.CreateEntity();
				PropType proptype = PropType.None;
				// Indices 0 to 2 take an independent random type; later indices draw from the
				// refilled pool, so their mix follows its 0,1,2,2 contents.
				proptype = getRandomProp(i < 3);
				propEntity.AddPropType(proptype);
				propEntity.AddPosition(MapTools.instance.getMapes(PropList[i]).worldPosition);
				Vector2 dir = GetRandomDirection();
				propEntity.AddDirection(dir);
				propEntity.AddNextDirection(dir);
				// Props move at the creating entity's current speed, read once here.
				propEntity.AddSpeed(playerEntity.speed.speed);
				propEntity.AddMove(true);
				// Countdown in frames is the configured changeDirTimer in seconds times FPS, e.g.
				// "2" at 30 FPS gives 60; the invariant culture makes a dot decimal parse in any
				// locale.
				propEntity.AddAICurrentTick(float.Parse(MyinfoData.getCreatPropConfigure().changeDirTimer, CultureInfo.InvariantCulture) * FPSCtrl.FPS);
				propEntity.AddAITick(float.Parse(MyinfoData.getCreatPropConfigure().changeDirTimer, CultureInfo.InvariantCulture) * FPSCtrl.FPS);

				switch (proptype)
				{
					case PropType.None:

						break;
					case PropType.SpeedUp:
						CreatGameObject(propEntity, "SpeedUp");
						break;
					case PropType.Shield:
						CreatGameObject(propEntity, "Shield");
						break;
					case PropType.Bigger:
						CreatGameObject(propEntity, "Bigger");
						break;
					case PropType.SpeedDown:
						CreatGameObject(propEntity, "SpeedDown");
						break;
					default:
						break;
				}

				propEntity.isPool = true;
				propEntity.isProp = true;
			}
			// Restarting the countdown keeps Filter from accepting this entity again until the
			// tick system brings it back to zero.
			playerEntity.ReplaceAICurrentTick(playerEntity.aITick.value);
		}
	}

	/// <summary>
	/// Gets the random direction.
	/// </summary>
	/// <returns>The random direction.</returns>
	private Vector2 GetRandomDirection()
	{
		Vector2 dir = Vector2.up;
		// A random point in the unit disc, normalized, gives a random heading of length 1.
		dir = Random.insideUnitCircle.normalized;
		return dir;
	}

	private void CreatGameObject(GameEntity entity, string propGo)
	{
		switch (propGo)
		{
			case "SpeedUp":
				GO = PoolManager.Pools["p"].Spawn(speedUp, entity.position.value, Quaternion.identity).gameObject;

				break;

			case "Shield":

				GO = PoolManager.Pools["p"].Spawn(shield, entity.position.value, Quaternion.identity).gameObject;

				break;

			case "Bigger":

				GO = PoolManager.Pools["p"].Spawn(bigger, entity.position.value, Quaternion.identity).gameObject;

				break;

			case "SpeedDown":

				GO = PoolManager.Pools["p"].Spawn(speedDown, entity.position.value, Quaternion.identity).gameObject;

				break;
			default:
				break;
		}


		// Ties the spawned instance to the entity, which other systems rely on when they call
		// GetEntity on a GameObject.
		GO.LinkEntity(entity);
	}

	void initRandomNum()
	{
		// The two 2 entries make SpeedDown twice as likely as Bigger or SpeedUp among pool draws.
		randomNum.Clear();
		randomNum.Add(0);
		randomNum.Add(1);
		randomNum.Add(2);
		randomNum.Add(2);
	}

	int getRandomNum()
	{
		int result = 0;
		// Picks a remaining index and removes it, so each entry is returned at most once per
		// refill; e.g. drawing index 1 from [0,1,2,2] leaves [0,2,2].
		int index = Random.Range(0, 1000) % randomNum.Count;
		result = randomNum[index];
		randomNum.RemoveAt(index);
		return result;
	}

	PropType getRandomProp(bool random)
	{
		PropType prop = PropType.None;
		if (random)
		{
			// Range(0,1000) % 3 yields 0, 1 or 2, which map to Bigger, SpeedUp and SpeedDown.
			switch (Random.Range(0, 1000) % 3)
			{
				case 0:
					prop = PropType.Bigger;
					break;
				case 1:
					prop = PropType.SpeedUp;
					break;
				case 2:
					prop = PropType.SpeedDown;
					break;
				case 3:
					prop = PropType.Shield;
					break;
			}
		}
		else
		{
			switch (getRandomNum())
			{
				case 0:
					prop = PropType.Bigger;
					break;
				case 1:
					prop = PropType.SpeedUp;
					break;
				case 2:
					prop = PropType.SpeedDown;
					break;
				case 3:
					prop = PropType.Shield;
					break;
			}
		}
		return prop;
	}

	/// <summary>
	/// Get the prop map list.
	/// </summary>
	/// <returns>The prop map list.</returns>
	/// <param name="length">Length.</param>
	private List<Map> getPropMapList(int length)
	{
		// Seven maps: the origin, two points 2/3 of length to the right and left, and four points
		// offset by length times hexagonLength along the sine30 and sine60 components, up-right,
		// up-left, down-right and down-left.
		return new List<Map> {
			MapTools.instance.getMap(Vector2.zero),
			MapTools.instance.getMap(Vector2.zero + Vector2.right* length*2/3),
			MapTools.instance.getMap(Vector2.zero + Vector2.left* length*2/3),
			MapTools.instance.getMap(Vector3.zero + Vector3.right* length *MapSetting.hexagonLength*MapSetting.sine30 + Vector3.up* length *MapSetting.hexagonLength*MapSetting.sine60),
			MapTools.instance.getMap(Vector3.zero + Vector3.left* length *MapSetting.hexagonLength*MapSetting.sine30 + Vector3.up* length *MapSetting.hexagonLength*MapSetting.sine60),
			MapTools.instance.getMap(Vector3.zero + Vector3.right* length *MapSetting.hexagonLength*MapSetting.sine30 + Vector3.down* length *MapSetting.hexagonLength*MapSetting.sine60),
			MapTools.instance.getMap(Vector3.zero + Vector3.left* length *MapSetting.hexagonLength*MapSetting.sine30 + Vector3.down* length *MapSetting.hexagonLength*MapSetting.sine60),
		};
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.AllOf(GameMatcher.CreateProp, GameMatcher.AICurrentTick));
	}

	protected override bool Filter(GameEntity entity)
	{
		// isCreateProp is already implied by the matcher; the tick test is what gates spawning.
		return entity.isCreateProp && entity.aICurrentTick.value <= 0;
	}
}
