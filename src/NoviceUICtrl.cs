/*
 * Runs a tutorial overlay on top of the game's Entitas entities. It watches two groups: novice
 * entities that have a NoviceType, and novice entities that have a NoHealth. When the local
 * player's NoviceType changes, the overlay fades in and shows the matching prompt button, with a
 * looping scale tween on its image. Pressing that button turns every non-AI novice entity and sets
 * it moving. When an AI novice entity's NoHealth becomes true, the player stops and the continue
 * button appears. Continue or skip sets NoHealth on all novice entities, hides the overlay, clears
 * the first-player flag and raises the firstGotoMainUI game event.
 */
using DG.Tweening;
using Entitas;
using Stores.Game;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NoviceUICtrl : MonoBehaviour
{
    private IGroup<GameEntity> noviceNoHealthGroup;

    public CanvasGroup canvasGroup;
    private IGroup<GameEntity> noviceGroup;
    public Button rightBtn;
    public RectTransform rightImg;
    public Button downBtn;
    public RectTransform downImg;
    public Button gohomeBtn;
    public RectTransform gohomeImg;
    public Button killBtn;
    public RectTransform killImg;
    public Button skipBtn;
    public Button continuebtn;

    private void Awake()
    {
        // The groups are built and subscribed in Awake and unsubscribed in OnDestroy, so the two
        // handlers only run while this object exists.
        noviceGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Novice, GameMatcher.NoviceType));
        noviceNoHealthGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Novice, GameMatcher.NoHealth));
        // OnEntityUpdated reacts to a component being replaced on an entity already in the group.
        noviceGroup.OnEntityUpdated += NoviceUpdate;
        noviceNoHealthGroup.OnEntityUpdated += NoviceNoHealthUpdate;
        // The overlay starts hidden and lets input pass through until the first prompt calls show.
        hide();
    }

    private void Start()
    {
        rightBtn.onClick.AddListener(() =>
        {
            rightBtn.gameObject.SetActive(false);
            // KillAll stops the looping prompt tween, and every other running tween as well,
            // including any canvas fade still in progress.
            DOTween.KillAll();
            foreach (var item in noviceGroup.GetEntities())
            {
                // AI entities are skipped, so only non-AI entities take the new direction.
                if (item.isAI) continue;
                item.ReplaceDirection(Vector3.right);
                item.ReplaceNextDirection(Vector3.right);
                item.ReplaceMove(true);
            }
        });

        downBtn.onClick.AddListener(() =>
        {
            downBtn.gameObject.SetActive(false);
            DOTween.KillAll();
            foreach (var item in noviceGroup.GetEntities())
            {
                if (item.isAI) continue;
                item.ReplaceDirection(Vector3.down);
                item.ReplaceNextDirection(Vector3.down);
                item.ReplaceMove(true);
            }
        });
        gohomeBtn.onClick.AddListener(() =>
        {
            gohomeBtn.gameObject.SetActive(false);
            DOTween.KillAll();
            foreach (var item in noviceGroup.GetEntities())
            {
                if (item.isAI) continue;
                item.ReplaceDirection(Vector3.left);
                item.ReplaceNextDirection(Vector3.left);
                item.ReplaceMove(true);
            }
        });
        killBtn.onClick.AddListener(() =>
        {
            killBtn.gameObject.SetActive(false);
            DOTween.KillAll();
            foreach (var item in noviceGroup.GetEntities())
            {
                if (item.isAI) continue;
                // (-1, 1, 0) normalized is about (-0.707, 0.707, 0), a unit-length diagonal.
                item.ReplaceDirection((Vector3.left + Vector3.up).normalized);
                item.ReplaceNextDirection((Vector3.left + Vector3.up).normalized);
                item.ReplaceMove(true);
            }
        });
        skipBtn.onClick.AddListener(() =>
        {
            skipBtn.gameObject.SetActive(false);
            // Skip does not kill tweens; it marks every novice entity, the player included, as
            // NoHealth.
            foreach (var item in noviceGroup.GetEntities())
            {
                item.ReplaceNoHealth(true);
            }
            hide();
            GlobalPersistanceData.setFirstPlayer(false);
            GameEvent.evtGameCtrl.Invoke(GameStatusType.firstGotoMainUI);

        });
        //继续
        continuebtn.onClick.AddListener(() =>
        {
            continuebtn.gameObject.SetActive(false);
            foreach (var item in noviceGroup.GetEntities())
            {
                item.ReplaceNoHealth(true);
            }
            hide();
            GlobalPersistanceData.setFirstPlayer(false);
            GameEvent.evtGameCtrl.Invoke(GameStatusType.firstGotoMainUI);
        });
        // Only the prompt buttons and continue start hidden; skip stays visible from the start.
        rightBtn.gameObject.SetActive(false);
        downBtn.gameObject.SetActive(false);
        gohomeBtn.gameObject.SetActive(false);
        killBtn.gameObject.SetActive(false);
        continuebtn.gameObject.SetActive(false);
    }

    private void Update()
    {
    }
    private void OnDestroy()
    {
        noviceGroup.OnEntityUpdated -= NoviceUpdate;
        noviceNoHealthGroup.OnEntityUpdated -= NoviceNoHealthUpdate;
    }

    private void NoviceNoHealthUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {

        // Acts only when an AI entity's NoHealth flag is set to true; a replacement that sets it
        // to false is ignored.
        if (entity.isAI && entity.noHealth.noHealth)
        {
            // The coroutine is started by its name, and each qualifying update starts another
            // copy.
            StartCoroutine("waitTime");
        }
    }
    IEnumerator waitTime()
    {
        // After a 0.5 s pause the continue button appears and Move is set to false on each non-AI
        // novice entity, which freezes the player.
        yield return new WaitForSeconds(0.5f);
        continuebtn.gameObject.SetActive(true);
        foreach (var item in noviceGroup.GetEntities())
        {
            if (!item.isAI)
            {
                item.ReplaceMove(false);
            }
        }
        yield return new WaitForSeconds(1.5f);
    }
    private void NoviceUpdate(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        // Prompts react only to the entity whose iD equals MyinfoData.ID; changes on other
        // entities are ignored.
        if (entity.iD.id != MyinfoData.ID)
        {
            return;
        }
        if (entity.noviceType.value == NoviceType.right)
        {
            show();
            rightBtn.gameObject.SetActive(true);
            // Scales the image to 0.75 over 0.75 s and restarts without end, so it pulses until
            // the click handler calls KillAll.
            rightImg.DOScale(0.75f, 0.75f).SetLoops(-1);
        }
        else if (entity.noviceType.value == NoviceType.down)
        {
            show();
            downBtn.gameObject.SetActive(true);
            downImg.DOScale(0.75f, 0.75f).SetLoops(-1);
        }
        else if (entity.noviceType.value == NoviceType.gohome)
        {
            show();
            gohomeBtn.gameObject.SetActive(true);
            gohomeImg.DOScale(0.75f, 0.75f).SetLoops(-1);
        }
        else if (entity.noviceType.value == NoviceType.two)
        {
        }
        else if (entity.noviceType.value == NoviceType.kill)
        {
            show();
            killBtn.gameObject.SetActive(true);
            killImg.DOScale(0.75f, 0.75f).SetLoops(-1);
        }
    }

    private void show()
    {
        // Input is enabled at once while the alpha is still fading in over 0.5 s; hide does the
        // reverse, so the overlay stops taking clicks before it has faded out.
        canvasGroup.DOFade(1, 0.5f);
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;
    }
    private void hide()
    {
        canvasGroup.DOFade(0, 0.5f);
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
    }
}
