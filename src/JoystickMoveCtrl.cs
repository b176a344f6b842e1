/*
 * Turns player input into a normalized NextDirection on the local player, which is the
 * Player-and-ID entity whose ID equals MyinfoData.ID. The persisted hand model picks one of three
 * input paths. One is the on-screen joystick's onMove event. Another is an EasyTouch swipe handler
 * attached when a game starts in swipe mode. The third is a per-frame tap check in Update while
 * isSwipe is set. Left- or right-hand mode shows the joystick's canvas group and swipe mode hides
 * it. Group events keep the joystick enabled or disabled from the local player's NoHealth flag,
 * and OnDestroy detaches every listener that Start registered.
 */
using System.Collections;
using System.Collections.Generic;
using Entitas;
using HedgehogTeam.EasyTouch;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class JoystickMoveCtrl : MonoBehaviour
{
    private Contexts ctx;
    /// <summary>
    /// Entities having both Player and ID; the myPlayer getter searches this group.
    /// </summary>
    private IGroup<GameEntity> players;
    /// <summary>
    /// Static handle set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static JoystickMoveCtrl instance;

    /// <summary>
    /// Cache behind myPlayer; it is null until a matching entity has been found.
    /// </summary>
    private GameEntity _myPlayer;

    public GameEntity myPlayer
    {
        get
        {
            // First use: scan for the entity whose ID equals MyinfoData.ID; if none matches, the
            // cache stays null and null is returned.
            if (_myPlayer == null)
            {
                foreach (var entity in players.GetEntities())
                {
                    if (entity.iD.id == MyinfoData.ID)
                    {
                        _myPlayer = entity;
                        break;
                    }
                }
            } else if (_myPlayer.hasID && (_myPlayer.iD.id != MyinfoData.ID) || !_myPlayer.hasID)
            {
                foreach (var entity in players.GetEntities())
                {
                    if (entity.iD.id == MyinfoData.ID)
                    {
                        _myPlayer = entity;
                        break;
                    }
                }
            }
            return _myPlayer;
        }

        set
        {
            _myPlayer = value;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Fetched by name in Start; AddEvent, RemoveEvent and both NoHealth handlers use it.
    /// </summary>
    private ETCJoystick joystick;

    public CanvasGroup cg;

    /// <summary>
    /// Hand model subscription made in Start and disposed in RemoveEvent.
    /// </summary>
    private System.IDisposable handModelSubscription;

    /// <summary>
    /// Kept in a field so RemoveEvent can remove this exact delegate; a newly written lambda would
    /// be a different instance and would not match.
    /// </summary>
    private UnityEngine.Events.UnityAction<GameStatusType> gameCtrlListener;

    public Image image1, image2;

    void Start()
    {
        ctx = Contexts.sharedInstance;
        players = ctx.game
            .GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.ID));
        // Events from the Player+NoHealth group drive joystick enabling; RemoveEvent detaches both
        // handlers from the same group.
        ctx.game
            .GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth))
            .OnEntityAdded += this.SetJoystickStatu_Add;
        ctx.game
            .GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth))
            .OnEntityUpdated += this.SetJoystickStatu_Update;

        // Must run before AddEvent, which adds listeners to this joystick.
        joystick = ETCInput.GetControlJoystick("Move");

        // Primes the cache so the first input does not have to search.
        foreach (var entity in players.GetEntities())
        {
            if (entity.iD.id == MyinfoData.ID)
            {
                myPlayer = entity;
                break;
            }
        }

        AddEvent();

        // isSwipe is reset on every value, so only Swipe leaves it true and turns on the tap
        // polling in Update; None leaves visibility unchanged.
        handModelSubscription = GlobalPersistanceData.Instance.HandModel.Subscribe(value =>
        {

            isSwipe = false;
            switch (value)
            {

                case HandleModel.None:

                    break;
                case HandleModel.LeftHand:

                    Show();
                    break;
                case HandleModel.RightHand:

                    Show();
                    break;
                case HandleModel.Swipe:
                    Hide();
                    isSwipe = true;

                    break;
                default:
                    break;
            }
        });

        gameCtrlListener = (type) =>
        {
            switch (type)
            {
                case GameStatusType.none:
                    break;
                case GameStatusType.startGame:
                    // Swipe handling is attached only when a game starts in swipe mode; removing
                    // it first keeps a repeated startGame from adding it twice.
                    if(GlobalPersistanceData.Instance.HandModel.Value == HandleModel.Swipe)
                    {
                        EasyTouch.On_Swipe -= JoystickSwipe;
                        EasyTouch.On_Swipe += JoystickSwipe;
                    }
                    
                    break;
                case GameStatusType.inGaming:
                    break;
                case GameStatusType.reviveToGame:
                    break;
                case GameStatusType.reStartGame:
                    break;
                case GameStatusType.gotoReviveUI:
                    break;
                case GameStatusType.gotoGameOverUI:
                    break;
                case GameStatusType.gotoMainUI:
                    // Leaving to the main UI detaches swipe handling; removing a handler that is
                    // not attached does nothing.
                    EasyTouch.On_Swipe -= JoystickSwipe;
                    break;



                case GameStatusType.firstGotoMainUI:
                    EasyTouch.On_Swipe -= JoystickSwipe;
                    break;


                default:
                    break;
            }
        };
        GameEvent.evtGameCtrl.AddListener(gameCtrlListener);

    }

    /// <summary>
    /// When a Player gains NoHealth and it is the local player, the joystick is active exactly when
    /// noHealth is false.
    /// </summary>
    void SetJoystickStatu_Add(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            if (entity.noHealth.noHealth)
            {
                joystick.activated = false;
            }
            else
            {
                joystick.activated = true;
            }
        }
    }

    /// <summary>
    /// Same rule when NoHealth is replaced, so a later false value re-enables the joystick.
    /// </summary>
    void SetJoystickStatu_Update(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {

        if (entity.iD.id == MyinfoData.ID)
        {
            if (entity.noHealth.noHealth)
            {
                joystick.activated = false;
            }
            else
            {
                joystick.activated = true;
            }
        }
    }


    void SelectModel()
    {
        switch (GlobalPersistanceData.Instance.HandModel.Value)
        {
            case HandleModel.None:
                break;
            case HandleModel.LeftHand:
                Show();
                break;
            case HandleModel.RightHand:
                Show();
                break;
            case HandleModel.Swipe:
                EasyTouch.On_Swipe += JoystickSwipe;
                Hide();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Makes the joystick visible and lets it receive input.
    /// </summary>
    void Show()
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    /// <summary>
    /// Hides the joystick so it neither receives nor blocks pointer input.
    /// </summary>
    void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }



    /// <summary>
    /// Scratch vector shared by Move, JoystickSwipe and getInputPoint; each writer sets z to 0 or
    /// leaves it at 0 before normalizing, so directions stay in the XY plane.
    /// </summary>
    Vector3 direction;

    Vector2 v2;

    /// <summary>
    /// Joystick onMove handler for a non-novice local player whose move flag is true: stick x and y
    /// become the direction. Example: v = (3, 4) gives (0.6, 0.8, 0); a zero stick gives a zero
    /// vector, since Unity's normalized returns zero for tiny vectors.
    /// </summary>
    void Move(Vector2 v)
    {
        if (myPlayer != null && !myPlayer.isNovice)
        {
            if (myPlayer.hasMove && myPlayer.move.value)
            {
                direction.x = v.x;
                direction.y = v.y;

                myPlayer.ReplaceNextDirection(direction.normalized);
            }
        }

    }

    void moveStatus()
    {
    }




    void moveEnd()
    {
        if (myPlayer != null && !myPlayer.isNovice)
        {
        }
    }


    IEnumerator CastImageEnable() {
        yield return new WaitForSeconds(0.1f);
        image1.enabled = true;
        image2.enabled = true;
    }

    /// <summary>
    /// Swipe handler that aims from the player's on-screen position to the gesture point. Example:
    /// player at screen (500, 300) and gesture at (800, 700) give (300, 400), normalized to (0.6,
    /// 0.8, 0).
    /// </summary>
    void JoystickSwipe(Gesture gesture)
    {
        if (myPlayer != null && !myPlayer.isNovice)
        {
            if (myPlayer.hasNextDirection && myPlayer.hasMove && myPlayer.move.value)
            {
                direction = Camera.main.WorldToScreenPoint(myPlayer.position.value);

                // Drops the camera depth that WorldToScreenPoint puts in z, so only screen x and y
                // shape the direction.
                direction.z = 0;
                direction.x = gesture.position.x - direction.x;
                direction.y = gesture.position.y - direction.y;
                myPlayer.ReplaceNextDirection(direction.normalized);
            }
        }
    }

    /// <summary>
    /// Binds method groups, which lets RemoveEvent unbind the same methods.
    /// </summary>
    void AddEvent()
    {

        joystick.onMove.AddListener(this.Move);

        joystick.onMoveEnd.AddListener(this.moveEnd);
    }


    /// <summary>
    /// Removes the swipe handler whatever the mode at teardown, since the mode may have changed
    /// since it was added.
    /// </summary>
    void RemoveEvent()
    {
        joystick.onMove.RemoveListener(this.Move);
        joystick.onMoveEnd.RemoveListener(this.moveEnd);

        EasyTouch.On_Swipe -= JoystickSwipe;
        handModelSubscription.Dispose();
        GameEvent.evtGameCtrl.RemoveListener(gameCtrlListener);

        ctx.game
            .GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth))
            .OnEntityAdded -= this.SetJoystickStatu_Add;
        ctx.game
            .GetGroup(GameMatcher.AllOf(GameMatcher.Player, GameMatcher.NoHealth))
            .OnEntityUpdated -= this.SetJoystickStatu_Update;
    }

    /// <summary>
    /// Scratch vectors for getInputPoint; their z stays 0.
    /// </summary>
    Vector3 screenCenter;
    Vector3 tapPosition;

    /// <summary>
    /// True only while the hand model is Swipe; gates the per-frame tap check.
    /// </summary>
    bool isSwipe;

    void Update()
    {
        if (isSwipe)
        {
            getInputPoint();
        }
    }

    /// <summary>
    /// Detaching is needed because static events and the shared context outlive this component.
    /// </summary>
    void OnDestroy()
    {
        RemoveEvent();
    }

    /// <summary>
    /// On a primary button press, steers from the screen centre toward the press. Example: a
    /// 1080x1920 screen and a tap at (540, 1460) give centre (540, 960), offset (0, 500) and
    /// direction (0, 1, 0).
    /// </summary>
    void getInputPoint()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (myPlayer != null && !myPlayer.isNovice && myPlayer.hasNextDirection && myPlayer.hasMove && myPlayer.move.value)
            {
                tapPosition.x = Input.mousePosition.x;
                tapPosition.y = Input.mousePosition.y;
                // Integer division, so an odd width such as 1081 gives 540.
                screenCenter.x = Screen.width / 2;
                screenCenter.y = Screen.height / 2;

                direction = (tapPosition - screenCenter).normalized;

                direction.z = 0;

                myPlayer.ReplaceNextDirection(direction.normalized);
            }
        }
    }
}
