/*
 * Drives the main camera from an ECS camera entity. Group update handlers copy that entity's
 * position and size into targets. Update snaps the transform to the position target and eases the
 * orthographic size toward the size target. Kill-count or no-health updates on the local,
 * non-novice player set a static flag, and LateUpdate consumes it by starting a short shake
 * coroutine. Start subscribes the four handlers and OnDestroy removes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using DG.Tweening;

public class CameraCtrl : MonoBehaviour {

	Contexts ctx;

	Vector3 targetPos;
	float targetSize;

    float currentSize;

	float calcuSize;

	float minSize;
	float maxSize;
	float sizeScale;
	GameEntity cameraEntity;
	/// <summary>
	/// Static, so any code can request a shake. LateUpdate clears it after starting one shake.
	/// </summary>
	public static bool shakeCamera = false;
    void Start () {
		ctx = Contexts.sharedInstance;

		// All four handlers are unsubscribed in OnDestroy.
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Camera,GameMatcher.Position)).OnEntityUpdated += updatePosition;

     		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Camera,GameMatcher.CameraSize)).OnEntityUpdated += updateCameraSize;

		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.ID,GameMatcher.Player,GameMatcher.NoHealth)).OnEntityUpdated += NoHealthShake;

		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.ID,GameMatcher.Player,GameMatcher.KillCount)).OnEntityUpdated += KillShake;
     	
     	// currentSize starts at 0, so in the first frames the camera grows from size 0 toward this
     	// target.
     	targetSize = 5f;
	}

	void KillShake(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
    	if (entity.iD.id == MyinfoData.ID && entity.killCount.value > 0 && !entity.isNovice)
    	{
    		shakeCamera = true;
    	}
    }

	void NoHealthShake(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
    	if (entity.iD.id == MyinfoData.ID && entity.noHealth.noHealth && !entity.isNovice)
    	{
    		shakeCamera = true;
    	}
    }

	/// <summary>
	/// The first entity reported is kept as cameraEntity. Later updates from any matching entity
	/// still move the target position.
	/// </summary>
	void updatePosition(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
    	if (cameraEntity == null)
    	{
    		cameraEntity = entity;
    	}
        targetPos = entity.position.value;
    }

    void updateCameraSize(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
    	if (cameraEntity == null)
    	{
    		cameraEntity = entity;
    	}
    	targetSize = entity.cameraSize.value;
    }

    void AddHoldSize(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {
    	if(entity.iD.id == MyinfoData.ID)
    	{
    		// Clamps the scaled hold size into [minSize, maxSize]. With minSize 5, maxSize 10 and
    		// sizeScale 2, a hold size of 3 gives 6, and a hold size of 6 gives 12, which is
    		// clamped to 10.
    		calcuSize = sizeScale*entity.holdSize.size;
    		if(calcuSize<minSize)
    		{
    			targetSize = minSize;
    		}
    		else if(calcuSize >= minSize && calcuSize <= maxSize)
    		{
    			targetSize = calcuSize;
    		}
    		else if(calcuSize > maxSize)
    		{
    			targetSize = maxSize;
    		}
    	}
    }

	void Update () {
		if(transform.position != targetPos)
		{
			transform.position = targetPos;
		}

		if (currentSize != targetSize)
    	{
			if (Mathf.Abs(currentSize - targetSize) > 0.01f)
			{
				// Each frame closes about deltaTime*3 of the gap, which is 5% at 60 fps. Once the
				// gap is within 0.01 the size snaps to the target, so the easing ends instead of
				// creeping forever.
				currentSize = Mathf.Lerp(currentSize, targetSize, Time.deltaTime * 3);
			}
			else
			{
				currentSize = targetSize;
			}
			

			if (cameraEntity != null && cameraEntity.hasCameraSize)
	    	{
	    		// Replacing the component fires OnEntityUpdated on the camera-size group. That
	    		// re-enters updateCameraSize with the same value, so targetSize does not change.
	    		cameraEntity.ReplaceCameraSize (targetSize);
	    	}
			
            Camera.main.orthographicSize = currentSize;

    	}
		if(Input.GetKeyDown(KeyCode.A))
		{
			shakeCamera = true;
		}
	}

	void LateUpdate()
	{
		 if (shakeCamera)
		{
            BeginCameraShake();

			shakeCamera = false;
		}
	}

	public void BeginCameraShake()
	{
		// Stopping first keeps two shake coroutines from running at once over the same transform.
		StopCoroutine("CameraShake");
        StartCoroutine("CameraShake");
	}

	IEnumerator CameraShake()
	{
		// Two passes of about 0.04 s each. Each pass nudges the camera 0.3 units along the local
		// player's direction, then tweens toward the position it holds at that point.
		for(int i = 0;i < 2;i++)
		{
			Vector3 shakeTarget = transform.position + JoystickMoveCtrl.instance.myPlayer.direction.dirc * 0.3f;
			transform.DOMove(shakeTarget, 0.02f);

			yield return new WaitForSeconds(0.02f);

			transform.DOMove(transform.position, 0.02f);

			yield return new WaitForSeconds(0.02f);
		}
	}

	void OnDestroy()
	{
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Camera,GameMatcher.Position)).OnEntityUpdated -= updatePosition;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Camera,GameMatcher.CameraSize)).OnEntityUpdated -= updateCameraSize;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.ID,GameMatcher.Player,GameMatcher.NoHealth)).OnEntityUpdated -= NoHealthShake;
		ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.ID,GameMatcher.Player,GameMatcher.KillCount)).OnEntityUpdated -= KillShake;
	}
}
