/*
 * Drives the local player's HUD label: name text, a direction arrow and a rank icon for the top
 * three. Entitas group events for Player entities with Name, NoHealth, Direction or Rank act only
 * on the entity with id MyinfoData.ID. Both the game-status event and the NoHealth flag write
 * canvasGroup alpha, so whichever fires last decides visibility. Awake registers the status
 * listener and Start the group handlers; OnDestroy removes all of them.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NameCtrl : MonoBehaviour
{

    public Text text;
    public CanvasGroup canvasGroup;

    public IGroup<GameEntity> players;

    public RectTransform directionDir;

    public List<Sprite> RankUIList;

    public Image rankImage;

    private void Awake()
    {
        GameEvent.evtGameCtrl.AddListener(GameCtrlEventListener);
    }


    // Use this for initialization
    void Start()
    {
        players = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Name));
        players.OnEntityAdded += AddName;
        Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth)).OnEntityUpdated += updateNameActive;
        Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Direction)).OnEntityUpdated += updateDirection;
        Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.ID, GameMatcher.Rank)).OnEntityUpdated += updateRank;
        rankImage.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

      private void OnDestroy()
    {
        players.OnEntityAdded -= AddName;
        Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth)).OnEntityUpdated -= updateNameActive;
        Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Direction)).OnEntityUpdated -= updateDirection;
        Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.ID, GameMatcher.Rank)).OnEntityUpdated -= updateRank;
        GameEvent.evtGameCtrl.RemoveListener(GameCtrlEventListener);
        
    }

    /// <summary>
    /// Ranks above 3 hide the icon; any other rank looks up its sprite by name.
    /// </summary>
    private void updateRank(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            if (entity.rank.rank > 3)
            {
                rankImage.enabled = false;
            }
            else
            {
                rankImage.enabled = true;
                rankImage.sprite = GetRankIcon(entity.rank.rank);
            }
        }
    }

    /// <summary>
    /// Matches the sprite whose asset name equals the rank number, e.g. rank 2 matches a sprite
    /// named 2; with several matches the last wins, and with none the Sprite created on the first
    /// line is returned.
    /// </summary>
    Sprite GetRankIcon(int rank)
    {
        Sprite rankIcon = new Sprite();
        for (int i = 0; i < RankUIList.Count; i++)
        {
            if (RankUIList[i].name == rank.ToString())
            {
                rankIcon = RankUIList[i];
            }
        }
        return rankIcon;
    }

    /// <summary>
    /// Game start, revive and restart show the label; every other status hides it.
    /// </summary>
    private void GameCtrlEventListener(GameStatusType type)
    {
        if (type == GameStatusType.startGame
            || type == GameStatusType.reviveToGame
            || type == GameStatusType.reStartGame)
        {
            canvasGroup.alpha = 1;
        }
        else
        {
            canvasGroup.alpha = 0;
        }
    }

    void AddName(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            text.text = entity.name.name;
            canvasGroup.alpha = 1;
        }
    }

    void updateNameActive(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            if (entity.noHealth.noHealth)
            {
                canvasGroup.alpha = 0;
            }
            else
            {
                canvasGroup.alpha = 1;
            }
        }
    }

    void updateDirection(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            // Turns the arrow by the negated signed angle from up to the entity's direction.
            directionDir.rotation = Quaternion.Euler(new Vector3(0, 0, -VectorAngle(Vector2.up, entity.direction.dirc)));
        }
    }

    /// <summary>
    /// Signed angle in degrees: Vector2.Angle is 0 to 180 and the sign flips when the cross
    /// product's z is positive. From up to right (1,0) the z is -1, so it returns 90, and the -90 z
    /// rotation above turns the arrow clockwise to point right.
    /// </summary>
    float VectorAngle(Vector2 from, Vector2 to)
    {
        Vector3 cross = Vector3.Cross(from, to);
        float angle = Vector2.Angle(from, to);
        return cross.z > 0 ? -angle : angle;
    }
}
