/*
 * Drives the battle HUD: the minimap player marker, the gas outline, kill messages, the gas
 * countdown and warning, and the player count text. Start reads the map length from configuration
 * and subscribes to language and game-model changes. When the model becomes Battlegrounds, it
 * shows the canvas and hooks six handlers onto game-context groups, which then update the UI as
 * components change. OnDestroy unhooks those handlers and disposes both subscriptions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Entitas;
using UniRx;
using System;
using System.Globalization;

public class SmallMapUI : MonoBehaviour
{
    public RectTransform smallmap;
    public RectTransform smallmapplayer;
    public RectTransform gas;
    public RectTransform[] gaslist;
    Vector3 smallmapposition;
    Vector3 standposition;
    float gasimlength;
    float walllength;
    float wallheight;
    string mapLengthText;
    float mapLength;
    float n;
    Vector3[] drawlist = new Vector3[6];
    Vector3[] offlist = new Vector3[6];
    public CanvasGroup killMessage;
    public Text killmessageText;
    public CanvasGroup warning;
    public AudioClip warningSound;
    public Sprite countdownbg1;
    public Sprite countdownbg2;
    public Image countdownImage;
    public Text countdownText;
    public Text playercount;
    int playernum;
    public Image warning_Chinese;
    public Image warning_English;
    IDisposable languageSubscription;
    IDisposable gameModelSubscription;
    bool handlersAdded;

    void Start()
    {
        // Only Chinese and English switch the warning image; for every other language both images
        // keep their current state.
        languageSubscription = GlobalPersistanceData.Instance.CurrentLanguage.Subscribe(value =>
          {
              switch (value)
              {
                  case Languege.None:
                      break;
                  case Languege.Chinese:
                      warning_Chinese.enabled = true;
                      warning_English.enabled = false;
                      break;
                  case Languege.English:
                      warning_Chinese.enabled = false;
                      warning_English.enabled = true;
                      break;
                  case Languege.Portugues:
                      break;
                  case Languege.Deutsch:
                      break;
                  case Languege.Svenska:
                      break;
                  case Languege.Pyccknn:
                      break;
                  case Languege.Korean:
                      break;
                  case Languege.French:
                      break;
                  case Languege.Japanese:
                      break;
                  default:
                      break;
              }
          });
        // Parsed with the invariant culture, so a decimal point in the configured length reads the
        // same under any system locale.
        mapLengthText = MyinfoData.getMapInfoConfigure(GameCtrl.mapId).length;
        mapLength = float.Parse(mapLengthText, CultureInfo.InvariantCulture);
        // The full map width and height in world units, for a hexagon of mapLength tiles. For
        // example, mapLength 10 with hexagonLength 1 gives a width of 20 and a height of 10*sqrt(3),
        // about 17.32.
        walllength = mapLength * 2 * MapSetting.hexagonLength;
        wallheight = mapLength * Mathf.Sqrt(3) * MapSetting.hexagonLength;
        // Half the minimap width is the side of a full-size gas hexagon, because a flat-topped
        // hexagon spanning a box has sides half the box width.
        gasimlength = smallmap.sizeDelta.x / 2;
        n = 1;
        countdownImage.sprite = countdownbg1;
        killMessage.alpha = 0;
        warning.alpha = 0;

        // Assigned before the model subscription, because its callback reads ctx and a reactive
        // property can call back inside Subscribe itself.
        ctx = Contexts.sharedInstance;

        // The handlers are added the first time the model turns to Battlegrounds and stay, so
        // OnDestroy removes the one copy of each.
        gameModelSubscription = GlobalPersistanceData.Instance.CurrentGameModel.Subscribe(x =>
          {
              if(x==GameModel.Battlegrounds)
              {
                  canvasGroup.alpha = 1;
                  if (handlersAdded)
                  {
                      return;
                  }
                  handlersAdded = true;
                  ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Position)).OnEntityUpdated += SmallMapMoveUpdate;
                  ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillByWho)).OnEntityUpdated += UpdateDeathMessage;
                  ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Gas, GameMatcher.GasCurLength, GameMatcher.GasRestart)).OnEntityUpdated += UpdateDrawGas;
                  ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.GasState, GameMatcher.GasStaticTime, GameMatcher.GasMoveTime)).OnEntityUpdated += CountDown;
                  ctx.game.GetGroup(GameMatcher.GasState).OnEntityUpdated += Warning;
                  ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth, GameMatcher.Rank)).OnEntityUpdated += CurrentPlayerCount;
              }
              else
              {
                  canvasGroup.alpha = 0;
              }
          });
    }
    void Update()
    {

    }
   
    Contexts ctx;
    public CanvasGroup canvasGroup;
    /// <summary>
    /// Only the local player's marker moves. Its offset from the map centre is scaled from world
    /// units to minimap pixels. With walllength 20 and a 200-pixel-wide minimap, a player 5 units
    /// to +x of the centre lands at x 50.
    /// </summary>
    void SmallMapMoveUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if(entity.iD.id==MyinfoData.ID)
        {
            smallmapposition = new Vector3((entity.position.value.x-MapTools.instance.mapCenterWorldPosition.x)/walllength * smallmap.sizeDelta.x, (entity.position.value.y - MapTools.instance.mapCenterWorldPosition.y) / wallheight * smallmap.sizeDelta.y, 0);
           smallmapplayer.anchoredPosition3D = smallmapposition;
        }
    }

    /// <summary>
    /// Runs for any change on a player with KillByWho, but shows text only if that player has no
    /// health. Each death starts its own two-second timer, and the first timer to finish clears
    /// whatever message is showing.
    /// </summary>
    void UpdateDeathMessage(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if(entity.noHealth.noHealth)
        {
            killMessage.alpha = 1;
         
            killmessageText.text = entity.name.name + " was killed by " + entity.killByWho.killerName;
            StartCoroutine(HideKillMessage());
            
        }
    }

    IEnumerator HideKillMessage()
    {
        yield return new WaitForSeconds(2f);
        killMessage.alpha = 0;
        
    }

    /// <summary>
    /// n is the gas length as a fraction of the map length. The six offsets are the corners of a
    /// flat-topped hexagon fitted to a box n times the minimap size. standposition shifts that box
    /// by (1 - n) / 2 of the minimap size, so its centre stays where the full-size box's centre
    /// was. For example, n 0.5 on a 200 by 200 minimap gives a 100 by 100 box shifted 50 on each
    /// axis. gaslist needs at least six entries.
    /// </summary>
    void UpdateDrawGas(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        n = entity.gasCurLength.gasCurLength / mapLength;
        standposition = gas.anchoredPosition3D + new Vector3((1 - n) / 2 * smallmap.sizeDelta.x, (1 - n) / 2 * smallmap.sizeDelta.y, 0);
        offlist[0] = new Vector3(smallmap.sizeDelta.x * n / 4, 0, 0);
        offlist[1] = new Vector3(smallmap.sizeDelta.x * n / 4 * 3, 0, 0);
        offlist[2] = new Vector3(smallmap.sizeDelta.x * n, smallmap.sizeDelta.y * n / 2, 0);
        offlist[3] = new Vector3(smallmap.sizeDelta.x * n / 4 * 3, smallmap.sizeDelta.y * n, 0);
        offlist[4] = new Vector3(smallmap.sizeDelta.x * n / 4, smallmap.sizeDelta.y * n, 0);
        offlist[5] = new Vector3(0, smallmap.sizeDelta.y * n / 2, 0);
        for (int i = 0; i < drawlist.Length; i++)
        {
            drawlist[i] = standposition + offlist[i];
            gaslist[i].anchoredPosition3D = drawlist[i];
            // Each bar's width is one hexagon side, half the scaled box width; its height is kept.
            gaslist[i].sizeDelta = new Vector2(gasimlength * n, gaslist[i].sizeDelta.y);
        }

    }

    /// <summary>
    /// The still and moving phases get different backgrounds, and each shows its own time value
    /// followed by a double quote.
    /// </summary>
    void CountDown(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if(!entity.gasState.isMove)
        {
            countdownImage.sprite = countdownbg1;
            countdownText.text = entity.gasStaticTime.staticTimeComponent.ToString() + "\"";
        }
        else
        {
            countdownImage.sprite = countdownbg2;
            countdownText.text = entity.gasMoveTime.moveTimeComponent.ToString() + "\"";
        }
    }

    /// <summary>
    /// Every update that arrives while the gas is moving starts a new warning, so several updates
    /// in that phase overlap their blinks and sounds.
    /// </summary>
    void Warning(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if(entity.gasState.isMove)
        {
            StartCoroutine(ShowWarning());
        }
    }
    /// <summary>
    /// Three cycles of 0.7 s shown and 0.3 s hidden, three seconds in all. Each cycle plays the
    /// clip at the world origin at the stored volume.
    /// </summary>
    IEnumerator ShowWarning()
    {
        for (int i = 0; i < 3; i++)
        {
            AudioSource.PlayClipAtPoint(warningSound, Vector3.zero, GlobalPersistanceData.Instance.AudioValue.Value);
            warning.alpha = 1;
            
            yield return new WaitForSeconds(0.7f);
            warning.alpha = 0;
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Shows the rank of the first entity in the group that still has health. If no entity has
    /// health, the figure shown last stays.
    /// </summary>
    void CurrentPlayerCount(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        foreach (GameEntity allplayers in group.GetEntities())
        {
            if(!allplayers.noHealth.noHealth)
            {
                playernum = allplayers.rank.rank;
                break;
            }
        }
        playercount.text = playernum.ToString();
    }

    /// <summary>
    /// Removing a handler that was never added leaves an event unchanged, so this works whether or
    /// not the model ever reached Battlegrounds.
    /// </summary>
    void OnDestroy()
    {
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.Position)).OnEntityUpdated -= SmallMapMoveUpdate;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.KillByWho)).OnEntityUpdated -= UpdateDeathMessage;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Gas, GameMatcher.GasCurLength, GameMatcher.GasRestart)).OnEntityUpdated -= UpdateDrawGas;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.GasState, GameMatcher.GasStaticTime, GameMatcher.GasMoveTime)).OnEntityUpdated -= CountDown;
        ctx.game.GetGroup(GameMatcher.GasState).OnEntityUpdated -= Warning;
        ctx.game.GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth, GameMatcher.Rank)).OnEntityUpdated -= CurrentPlayerCount;
        languageSubscription.Dispose();
        gameModelSubscription.Dispose();
    }


         
}
