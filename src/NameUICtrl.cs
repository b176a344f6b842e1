/*
 * Keeps a floating world-space TextMesh name label over each player entity that has Name and
 * Position, keyed by entity id in a static map. AddName creates or renames a label when an entity
 * joins the group, position updates keep it 0.5 units above the entity, and an AIDied update
 * destroys and unmaps it. The local player's label is placed after a 0.1 second delay, the rest at
 * once. SetUIPos and the coroutine overload of SetNamePos work in screen space instead, reading
 * NameDic with an offset scaled by screen height and camera size.
 */
using Entitas;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class NameUICtrl : MonoBehaviour
{
    public GameObject NamePrefab;//血条，名称预制件
    public GameObject NameText;
    public RectTransform NameRect;//血条和名称的父挂载
    public GameObject NameGo;
    /// <summary>
    /// Both maps are static and outlive this object; OnDestroy clears both, so no id keeps a label
    /// that was destroyed with it.
    /// </summary>
    public static Dictionary<int, RectTransform> NameDic = new Dictionary<int, RectTransform>();//存储所有玩家血条和名称对象
    public static Dictionary<int, TextMesh> NameTextDic = new Dictionary<int, TextMesh>();//存储所有玩家血条和名称对象
    private GameContext gamectx;
    private IGroup<GameEntity> players;//需要绘制血条和名称的实体

        WaitForSeconds waitForSeconds = new WaitForSeconds(.1f);
    void Start()
    {
        gamectx = Contexts.sharedInstance.game;//获取比赛，生物，UI输入，血块，资料，特效，游戏局面的一个上下文
        players = gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Name, GameMatcher.Position));//通过实体的三个组件可以查询生物实体组
        // Entitas caches one group per matcher, so these repeated GetGroup calls return the group
        // held in players, and OnDestroy's removals reach the same events.
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Name, GameMatcher.Position)).OnEntityAdded += AddName;//当绑定了组件时生成血条和名称
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Name, GameMatcher.Position)).OnEntityUpdated += UpdateNamePos;
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.AIDied)).OnEntityUpdated += aiDied;
        cameraConfig = MyinfoData.getCameraConfigure();
    }
    private void UpdateNamePos(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        SetNamePos(entity);
    }

    private void aiDied(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {

        // Removing the key lets AddName build a fresh label if the same id joins the group again.
        if (entity.aIDied.died && NameTextDic.ContainsKey(entity.iD.id))
        {
            Destroy(NameTextDic[entity.iD.id].gameObject);
            NameTextDic.Remove(entity.iD.id);
        }
    }
    CameraConfigure cameraConfig;
    /// <summary>
    /// 生成血条和名称ui信息
    /// </summary>
    void AddName(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {
        // One label per entity id; a repeated add only renames the existing label.
        if (!NameTextDic.ContainsKey(entity.iD.id))
        {
            GameObject obj = Instantiate(NameText);
            obj.transform.SetParent(NameRect);
            TextMesh nameT = obj.GetComponent<TextMesh>();

            nameT.text = entity.name.name;
            nameT.transform.localScale = Vector3.one;
            nameT.transform.localRotation = Quaternion.identity;
            // Final scale is screen height over 720, e.g. 1.5 at 1080 pixels; the unit scale set
            // above is overwritten.
            nameT.transform.localScale = Vector3.one * AdjustUI_Y(Screen.height);
            NameTextDic.Add(entity.iD.id, nameT);
        }
        else
            NameTextDic[entity.iD.id].text = entity.name.name;
        if (entity.iD.id == MyinfoData.ID)
        {
            StartCoroutine(SetNameTextPos(entity, .1f));
        }
        else
        {
            SetNamePos(entity);
        }
    }

    /// <summary>
    /// Waits the cached 0.1 second interval, then places the entity's NameDic entry at its screen
    /// point plus the vertical offset.
    /// </summary>
    IEnumerator SetNamePos(GameEntity entity, float time)
    {

        yield return waitForSeconds;


        if (!entity.hasPosition)
        yield break;

        float screenX = Camera.main.WorldToScreenPoint(entity.position.value).x;
        float screenY = Camera.main.WorldToScreenPoint(entity.position.value).y;

        if (!NameDic.ContainsKey(entity.iD.id))
                        yield break;
        NameDic[entity.iD.id].anchoredPosition = new Vector2(screenX, screenY + 80*AdjustUI_Y(Screen.height)/GetCameraSizeOffset());
    }
    IEnumerator SetNameTextPos(GameEntity entity, float time)
    {

       

        yield return new WaitForSeconds(time);

        if (!entity.hasPosition)
            yield break;
        if (!NameTextDic.ContainsKey(entity.iD.id))
            yield break;
        NameTextDic[entity.iD.id].transform.position = new Vector3(entity.position.value.x,
         entity.position.value.y+0.5f,
            entity.position.value.z);

    }

    /// <summary>
    /// 更新血条和UI的位置
    /// </summary>
    void SetNamePos(GameEntity entity)
    {
        if (!entity.hasPosition)
            return;

        if (!NameTextDic.ContainsKey(entity.iD.id))
            return;

        // Labels are in world space, so no screen conversion is needed.
        NameTextDic[entity.iD.id].transform.position = new Vector3(entity.position.value.x,
            entity.position.value.y + 0.5f,
            entity.position.value.z);

    }

    void SetUIPos(GameEntity entity)
    {
        if (!entity.hasPosition)
            return;

        float screenX = Camera.main.WorldToScreenPoint(entity.position.value).x;
        float screenY = Camera.main.WorldToScreenPoint(entity.position.value).y;

        if (!NameDic.ContainsKey(entity.iD.id))
            return;
        // Offset is 80 pixels times height/720, divided by the camera ratio: at 1440 pixels with
        // ratio 2 it is 80*2/2 = 80.
        NameDic[entity.iD.id].anchoredPosition = new Vector2(screenX, screenY + 80*AdjustUI_Y(Screen.height)/GetCameraSizeOffset());
    }

    float AdjustUI_Y(int Y_resolution)
    {
        return Y_resolution / 720.0f;
    }
    float GetCameraSizeOffset()
    {
        // Parsed with the invariant culture so a decimal point reads the same on every locale;
        // orthographic size 10 with minValue 5 gives 2.
        return Camera.main.orthographicSize / float.Parse(cameraConfig.minValue, CultureInfo.InvariantCulture);
    }
    private void OnDestroy()
    {
        NameDic.Clear();
        NameTextDic.Clear();
        // Stops pending delayed placements so none runs after teardown.
        StopAllCoroutines();
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Name, GameMatcher.Position)).OnEntityAdded -= AddName;//当绑定了组件时生成血条和名称
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Name, GameMatcher.Position)).OnEntityUpdated -= UpdateNamePos;
        gamectx.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.AIDied)).OnEntityUpdated -= aiDied;
    }
}
