/*
 * Runs a horizontally scrolling skin picker. It spawns one taskskin cell per suit (the default,
 * each challenge task and each video suit), fills them with unlocked suits first, snaps the panel
 * to the cell nearest the center after a drag, and shows a select button, a progress bar or a
 * video button for the centred cell. It also listens to Entitas player groups for size and kill
 * updates and turns them into task progress or unlocks through TaskChange, which stores results in
 * GlobalPersistanceData. Cell 0 holds the default suit, so a suit index k lives in cell k+1. Start
 * has to run before Show or UpdateScrollView, since it creates the cells and lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Entitas;
using DG.Tweening;

public class SnapCharMgr : MonoBehaviour
{
    public static SnapCharMgr Instance;
    /// <summary>
    /// Layout assumes a 720-wide screen and 350 per cell.
    /// </summary>
    public static int screenwidth = 720;
    /// <summary>
    /// Cell i sits at x = 360 + 350*i inside the panel, so it is centred when the panel x is -360 -
    /// 350*i.
    /// </summary>
    public static int singleTaskWidth = 350;
    public RectTransform choosePanel; // The Panel that holds the scrolling items
    List<RectTransform> elements; // List of all the scrolling items
    public RectTransform center; // Center RectTransform to compare positions
    float[] distanceToCenter; // Array to hold the dinstaces from each element to the center
    int minEleNum;        // Index of the element nearest to the center
    private List<GameObject> taskSkinList;
    private GameObject goTaskSkin;
    public CanvasGroup cg;
    private Vector3 panelPos;
    public ScrollRect scrollRect;
    /// <summary>
    /// Index of the cell currently centred and enlarged; it is set to CurSelSuit + 1 when the panel
    /// opens.
    /// </summary>
    private int curScrollIndex;
    private Contexts ctx;
    public Button closeBtn;
    public Button selectBtn;
    /// <summary>
    /// Starts true, so no snap tween runs until EndDrap clears it.
    /// </summary>
    private bool dragging = true;
    public Text descriptText;
    public List<Sprite> dynamicHeadSkinSprits;
   
    public List<Sprite> dynamicAreaSkinSprits;
   
    public List<Sprite> dynamicPathEffectSprits;
    /// <summary>
    /// Indexed by task id minus one, with one extra entry after the last challenge task that is
    /// shared by every video suit.
    /// </summary>
    private string[] skinDescription;
    /// <summary>
    /// Task id shown in each cell, in the same order as elements; 0 marks the default cell.
    /// </summary>
    public List<int> taskIds;
    public GameObject progressPanel;
    public Image progressImage;
    public Text progressText;
    public Button videoBtn;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Makes the panel visible and clickable, centres it on the selected suit's cell and clears the
    /// red-dot flag.
    /// </summary>
    private void Show()
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
        curScrollIndex = (GlobalPersistanceData.Instance.CurSelSuit.Value + 1);
        UpdateScrollView();
        GlobalPersistanceData.Instance.IsShowRedDot.Value = false;
    }

    /// <summary>
    /// Refills every cell and recentres on curScrollIndex; the select, progress and video controls
    /// stay hidden until the next snap decides them.
    /// </summary>
    public void UpdateScrollView()
    {
        InitScrollData();
        InitScrollView();
        selectBtn.gameObject.SetActive(false);
        Debug.LogError("curScrollIndex = " + curScrollIndex);
        SetSelStatue(curScrollIndex);
        UpdateDescription(curScrollIndex);
        progressPanel.SetActive(false);
        videoBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// With N challenge tasks, task 5 shows entry 4, every id above N shows entry N, and the
    /// default cell (id 0) shows nothing.
    /// </summary>
    private void UpdateDescription(int id)
    {
        string description = string.Empty;
        int taskid = taskIds[id];
        if(taskid == 0)
        {
            description = string.Empty;
        }
        else if (taskid <= MyinfoData.gameData._TaskSuitConfigure.Length)
        {
            description = skinDescription[taskid - 1];
        }
        else
        {
            description = skinDescription[MyinfoData.gameData._TaskSuitConfigure.Length];
        }
        descriptText.text = description;
    }

    private void SetSelStatue(int selindex)
    {
        for (int i=0;i < elements.Count; i++)
        {
            if (selindex == i)
            {
                elements[i].GetComponent<SkinItem>().SetSelStatus(true);
            }
            else
            {
                elements[i].GetComponent<SkinItem>().SetSelStatus(false);
            }
        }
       

    }
    /// <summary>
    /// Besides hiding the panel, switches off particle effects in every cell.
    /// </summary>
    private void Hide()
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
        for (int i = 0; i < elements.Count; i++)
        {
            elements[i].GetComponent<SkinItem>().Hide();
        }
    }
    void Start()
    {
        // Subscribes to player entity updates; OnDestroy removes the same handlers.
        ctx = Contexts.sharedInstance;
        ctx.game.GetGroup(GameMatcher.AllOf(
         GameMatcher.Player ,
         GameMatcher.HoldSize)  
         ).OnEntityUpdated          += this.UpdateSizePercent;
        ctx.game.GetGroup(GameMatcher.AllOf(
        GameMatcher.Player,
        GameMatcher.KillCount)
        ).OnEntityUpdated += this.UpdateKillCount;
        goTaskSkin = Resources.Load<GameObject>("taskskin");
        // One cell for the default suit plus one per challenge task and one per video suit.
        int tasknum = 1+ MyinfoData.gameData._TaskSuitConfigure.Length + MyinfoData.gameData._VideoSuitConfigure.Length;
        // Example: 10 cells give 10*350 + (720-350) = 3870.
        int width = tasknum * singleTaskWidth + (screenwidth - singleTaskWidth);
        choosePanel.sizeDelta = new Vector2(width, 698);
        Vector2 panelpos = choosePanel.anchoredPosition;
        // Initial position only; InitScrollView replaces it with the one for the current cell.
        panelpos.x = -width / 2;
        choosePanel.anchoredPosition = panelpos;
        distanceToCenter = new float[tasknum];
        taskSkinList = new List<GameObject>();
        elements = new List<RectTransform>();
        SpawnSkins(tasknum);
        taskIds = new List<int>();
        skinDescription = MyinfoData.GetTaskDescriptionText();
        GameEvent.evtGameCtrl.AddListener(Init);
        GameEvent.evtTaskCtrl.AddListener(TaskChange);
        closeBtn.onClick.AddListener(() => { Hide();
            MainMenuUICtrl.Instance.videoSkinItem.ResumePs();
        });
        selectBtn.onClick.AddListener(() => {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("az");
            // Unmarks the old selection, stores the centred cell as the new one (cell index minus
            // one) and marks it; the button hides because the centred cell is now the selection.
            elements[GlobalPersistanceData.Instance.CurSelSuit.Value + 1].GetComponent<SkinItem>().SetSelStatus(false);
            GlobalPersistanceData.SetCurSelSuit(curScrollIndex - 1);
            elements[GlobalPersistanceData.Instance.CurSelSuit.Value + 1].GetComponent<SkinItem>().SetSelStatus(true); ;
            selectBtn.gameObject.SetActive(false);

        });
        videoBtn.onClick.AddListener(()=> {
            // With an ad ready the button stays disabled until CallBackDemoVideo re-enables it;
            // otherwise a loading screen is shown with the same callback.
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                GA_Ctrl.GA_EVENT("Pifu", "PifuJieSuo", "Dianji");
                videoBtn.interactable = false;
                AdMgr.Instance.ShowReward(CallBackDemoVideo);
            }
            else
            {
                AdsLoadingUICtrl.Instance.Show(CallBackDemoVideo);
            }
        });
    }

    /// <summary>
    /// Fills cells in display order: default, then unlocked suits in UnlockTaskList order, then
    /// locked challenge tasks, then locked video suits, recording each task id in taskIds. Ids up
    /// to the challenge count are challenge tasks; higher ids are video suits offset by that count.
    /// </summary>
    public void InitScrollData()
    {
        taskIds.Clear();
        int index = 0;
        //1.default
        SkinItem item = elements[index].GetComponent<SkinItem>();
        item.UpdateDefaultSkinItemByid(MainMenuUICtrl.Instance.curGenerateDefaultSkin);
        item.SetLockStatus(true);
        taskIds.Add(0);
        index = 1;
        //2.已经解锁的挑战任务
        for (int i = 0; i < GlobalPersistanceData.Instance.UnlockTaskList.Count; i++)
        {
            int taskId = GlobalPersistanceData.Instance.UnlockTaskList[i];
            taskIds.Add(taskId);
            SkinItem curitem = elements[index].GetComponent<SkinItem>();
            int countTask = MyinfoData.gameData._TaskSuitConfigure.Length;
            if(taskId <= countTask)
            {
                // Task ids are 1-based, so task id t uses challenge entry t-1.
                TaskSuitConfigure suit = MyinfoData.gameData._TaskSuitConfigure[taskId - 1];
                if(suit.dynamicid=="0")
                {
                    int suitid = int.Parse(suit.suitid);
                    curitem.UpdateCommonSkinItemById(suitid);
                }
                else
                {
                    // A non-zero dynamicid is used directly as the VIP id.
                    int vipid = int.Parse(suit.dynamicid);
                    curitem.UpdateVipSkinItemByid(vipid);
                }
                
            }
            else
            {
                // Example with N challenge tasks: task id N+2 maps to video entry 1.
                VideoSuitConfigure suit = MyinfoData.gameData._VideoSuitConfigure[taskId - 1- countTask];
                int suitid = int.Parse(suit.suitid);
                curitem.UpdateCommonSkinItemById(suitid);
            }
            curitem.SetLockStatus(true);

            index++;
        }
        //3.未解锁的挑战任务
        for (int i = 0; i < MyinfoData.gameData._TaskSuitConfigure.Length; i++)
        {
            TaskSuitConfigure suit = MyinfoData.gameData._TaskSuitConfigure[i];
            int taskid = int.Parse(suit.id);
            if (!GlobalPersistanceData.Instance.UnlockTaskList.Contains(taskid))
            {
                taskIds.Add(taskid);
                int dynamicid = int.Parse(suit.dynamicid);
                SkinItem curitem = elements[index].GetComponent<SkinItem>();
                if (dynamicid == 0 )
                {
                    int suitid = int.Parse(suit.suitid);
                    curitem.UpdateCommonSkinItemById(suitid);
                }
                else
                {
                    curitem.UpdateVipSkinItemByid(dynamicid);
                }
                curitem.SetLockStatus(false);
                index++;
            }
        }

        // Video suits are matched by their id field against the same UnlockTaskList used for
        // challenge tasks.
        for (int i = 0; i < MyinfoData.gameData._VideoSuitConfigure.Length; i++)
        {
            VideoSuitConfigure suit = MyinfoData.gameData._VideoSuitConfigure[i];
            int taskid = int.Parse(suit.id);
            if (!GlobalPersistanceData.Instance.UnlockTaskList.Contains(taskid))
            {
                taskIds.Add(taskid);
                int suitid = int.Parse(suit.suitid);
                SkinItem curitem = elements[index].GetComponent<SkinItem>();
                curitem.UpdateCommonSkinItemById(suitid);
                curitem.SetLockStatus(false);
                index++;
            }
        }
    }
    /// <summary>
    /// Each cell is parented to the panel at scale one and placed at x = 360 + 350*i, y = -349.
    /// </summary>
    private void SpawnSkins(int length)
    {
        for (int i = 0; i < length; i++)
        {
            GameObject gotask = GameObject.Instantiate(goTaskSkin);
            gotask.transform.parent = choosePanel;
            gotask.transform.localScale = Vector3.one;
            gotask.transform.localPosition = Vector3.zero;
            gotask.GetComponent<RectTransform>().anchoredPosition
                =new Vector3(screenwidth / 2 + i * singleTaskWidth, -349, 0);
            elements.Add(gotask.GetComponent<RectTransform>());
        }
    }
    /// <summary>
    /// Handles only video unlocks. It takes the task id of the selected suit before unlocking; if
    /// that id is greater than the new one, CurSelSuit and curScrollIndex both move up by one.
    /// </summary>
    public void MainMenuUnlock(TaskType taskType, int value)
    {
        if(taskType == TaskType.video)
        {
            int index = GlobalPersistanceData.Instance.CurSelSuit.Value;
            int taskid = -1;
            if (index >= 0)
            {
                taskid = GlobalPersistanceData.Instance.UnlockTaskList[index];
            }
           
            GlobalPersistanceData.Instance.UnlockTask(value);
            if (taskid > value)
            {
                curScrollIndex = (curScrollIndex+1);
                GlobalPersistanceData.SetCurSelSuit(GlobalPersistanceData.Instance.CurSelSuit.Value + 1);
            }
            GA_Ctrl.GA_EVENT("UnlockSkin", value, "video");
            GameCtrl.instance.NewUnlockList.Add(value);
        }
    }
    /// <summary>
    /// Video unlocks are stored, centred and selected at once. Other task types check every task
    /// info row of that type: reaching the target unlocks the task and raises an event, otherwise
    /// the progress is stored as a percentage.
    /// </summary>
    public void TaskChange(TaskType taskType, int value)
    {
        if(taskType == TaskType.video)
        {
            GlobalPersistanceData.Instance.UnlockTask(value);
            GA_Ctrl.GA_EVENT("UnlockSkin", value, "video");
            for(int i = 0; i < GlobalPersistanceData.Instance.UnlockTaskList.Count; i++)
            {
                if(GlobalPersistanceData.Instance.UnlockTaskList[i]==value)
                {
                    // The cell index is the position in UnlockTaskList plus one for the default
                    // cell.
                    curScrollIndex = i + 1;
                    break;
                }
            }
            UpdateScrollView();
            // Set after UpdateScrollView, which has already marked the cell at curScrollIndex as
            // selected.
            GlobalPersistanceData.SetCurSelSuit(curScrollIndex - 1);
            GameCtrl.instance.NewUnlockList.Add(value);
            return;
        }

        for (int i = 0; i < MyinfoData.gameData._TaskInfoConfigure.Length; i++)
        {
            TaskInfoConfigure info = MyinfoData.gameData._TaskInfoConfigure[i];
            // Rows match when the numeric enum value equals the parsed type string.
            if ((int)taskType == int.Parse(info.type))
            {
                int id = int.Parse(info.id);
                int target = int.Parse(info.target);
                if (!GlobalPersistanceData.Instance.UnlockTaskList.Contains(id))
                {
                    if (value >= target) {
                        Debug.LogError("unlock skin taskid = " + id);
                     
                        GA_Ctrl.GA_EVENT("UnlockSkin", id, "task");
                        int selectedTaskId = -1;
                        // Remembers the task id of the selected suit so that after the unlock
                        // changes the list, both the view and CurSelSuit can follow that task. With
                        // the default suit selected (-1) nothing is refreshed.
                        if (GlobalPersistanceData.Instance.CurSelSuit.Value >= 0)
                        {
                            selectedTaskId = GlobalPersistanceData.Instance.UnlockTaskList[GlobalPersistanceData.Instance.CurSelSuit.Value];
                        }
                           
                        GlobalPersistanceData.Instance.UnlockTask(id);
                        if (selectedTaskId != -1)
                        {
                            curScrollIndex = GlobalPersistanceData.Instance.UnlockTaskList.IndexOf(selectedTaskId) + 1;
                            GlobalPersistanceData.SetCurSelSuit(curScrollIndex - 1);
                            UpdateScrollView();
                        }
                        GameCtrl.instance.NewUnlockList.Add(id);

                        if (taskType == TaskType.seriesdays)
                        {
                            GameEvent.evtUnlockSerialCtrl.Invoke();
                        }
                        else
                        {
                            GameEvent.evtUnlockTaskCtrl.Invoke(id);
                        }
                        
                    }
                    else
                    {
                       // Example: value 3 with target 8 gives 37.5, stored at index id-1.
                       float percent= (float)System.Math.Round((((double)value / (double)target) * 100), 2);
                        GlobalPersistanceData.Instance.SetTaskProgress(id - 1, percent);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Example: curScrollIndex 2 puts the panel at -360 - 700 = -1060, centring cell 2, which is
    /// enlarged to 1.3.
    /// </summary>
    private void InitScrollView()
    {
        Vector2 panelpos = choosePanel.anchoredPosition;
        panelpos.x = -screenwidth /2 - curScrollIndex * singleTaskWidth;
        choosePanel.anchoredPosition = panelpos;
        elements[curScrollIndex].localScale = Vector3.one *1.3f;
    }
    /// <summary>
    /// Only gotoTaskUI opens the panel; the other listed states close it and unlisted states do
    /// nothing.
    /// </summary>
    private void Init(GameStatusType gameType)
    {
        switch (gameType)
        {
            case GameStatusType.startGame:
                Hide();
                break;
            case GameStatusType.gotoTaskUI:
                Show();
                break;
            case GameStatusType.gotoMainUI:
                Hide();
                break;
            case GameStatusType.firstGotoMainUI:
                Hide();
                break;
            default: break;
        }
    }

    /// <summary>
    /// Every frame finds the cell nearest the center by world x; on a tie the highest index wins,
    /// since later matches overwrite minEleNum.
    /// </summary>
    void Update()
    {
        // Calculate the distance between the center and each element
        for (int i = 0; i < elements.Count; i++)
        {
            distanceToCenter[i] = Mathf.Abs(center.transform.position.x - elements[i].transform.position.x);
        }
        // Get the min distance
        float minDistance = Mathf.Min(distanceToCenter);
        // Loop through the elements array and find the one that matches the min distance
        for (int a = 0; a < elements.Count; a++)
        {
            if (minDistance == distanceToCenter[a])
            {
                minEleNum = a;
            }
        }

        // Check if we are not dragging
        if ( !dragging)
        {
            // If we are not then tween the panel so the nearest element is centered
            Tween tween = ShortcutExtensions46.DOAnchorPosX(choosePanel, -screenwidth / 2 - minEleNum * singleTaskWidth, 0.3f, false);
            // After EndDrap the panel tweens over 0.3 s to centre the nearest cell; only the
            // completion sets dragging back to true.
            TweenSettingsExtensions.OnComplete(tween, () => {
                dragging = true;
                if (minEleNum != curScrollIndex)
                {
                    // Shrinks the previously centred cell and enlarges the new one over 0.2 s.
                    ShortcutExtensions.DOScale(elements[curScrollIndex], 1f, 0.2f);
                    ShortcutExtensions.DOScale(elements[minEleNum], 1.3f, 0.2f);
                    curScrollIndex = minEleNum;
                    UpdateDescription(curScrollIndex);
                }
                // The select button appears only for an unlocked cell that is not already the
                // selection.
                if (curScrollIndex != (GlobalPersistanceData.Instance.CurSelSuit.Value + 1) && elements[curScrollIndex].GetComponent<SkinItem>().IsUnlocked())
                {
                    selectBtn.gameObject.SetActive(true);
                    progressPanel.gameObject.SetActive(false);
                }
                else
                {
                    selectBtn.gameObject.SetActive(false);
                }
                if(!elements[curScrollIndex].GetComponent<SkinItem>().IsUnlocked())
                {
                   int taskid= taskIds[curScrollIndex];
                    // Ids up to 24 show stored progress, kept in percent and scaled to 0-1 for the
                    // fill; larger ids show the video button.
                    if (taskid <= 24)
                    {
                        videoBtn.gameObject.SetActive(false);
                        progressPanel.SetActive(true);
                        DOTween.To(() => {
                            return progressImage.fillAmount; }, x => {
                                progressImage.fillAmount = x; }, GlobalPersistanceData.Instance.TasksProgressList[taskid - 1]/100f,0.2f);
                        progressText.text = GlobalPersistanceData.Instance.TasksProgressList[taskid - 1]+"%";
                    }
                    else
                    {
                        progressPanel.SetActive(false);
                        videoBtn.gameObject.SetActive(true);
                    }
                    
                }
                else
                {
                    progressPanel.SetActive(false);
                    videoBtn.gameObject.SetActive(false);
                }
            });
        }
    }
    void LerpEleToCenter(int position)
    {
        // Each call covers the fraction Time.deltaTime*20 of the remaining distance, about one
        // third per frame at 60 fps.
        float newX = Mathf.Lerp(choosePanel.anchoredPosition.x, position, Time.deltaTime * 20f);
        Vector2 newPosition = new Vector2(newX, choosePanel.anchoredPosition.y);
        choosePanel.anchoredPosition = newPosition;
    }

    public void StartDrag()
    {
        dragging = true;
    }

    public void EndDrap()
    {
        // Clearing the flag lets the next Update start the snap tween.
        dragging = false; ;
    }

    private void UpdateKillCount(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        // Only updates for the entity whose id equals MyinfoData.ID are counted.
        if (entity.iD.id== MyinfoData.ID)
        {
            TaskChange(TaskType.serieskill, entity.killCount.value);
        }
    }
    private void UpdateSizePercent(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        if (entity.iD.id == MyinfoData.ID)
        {
            // Held size as a percent of MapSetting.maxCount, rounded to two decimals; tasks
            // advance only when it beats the stored best.
            float curSizePercent = (float)System.Math.Round(((entity.holdSize.size / MapSetting.maxCount) * 100), 2);
            int sizeInt = ToolsUtil.float2Int(curSizePercent);
            if (curSizePercent > GlobalPersistanceData.Instance.BestSizePercent_Endless.Value)
            {
                GlobalPersistanceData.SetBestSizePercent_Endless(curSizePercent);
                TaskChange(TaskType.coverarea, sizeInt);
                // The no-kill area task is checked only while the entity's kill count is 0.
                if(entity.killCount.value==0)
                {
                    TaskChange(TaskType.covernokill, sizeInt);
                }
            }
        }
    }
    void OnDestroy()
    {
        ctx.game.GetGroup(GameMatcher.AllOf(
                 GameMatcher.Player,
                 GameMatcher.HoldSize)
                 ).OnEntityUpdated -= this.UpdateSizePercent;
        ctx.game.GetGroup(GameMatcher.AllOf(
        GameMatcher.Player,
        GameMatcher.KillCount)
        ).OnEntityUpdated -= this.UpdateKillCount;
    }

    private void CallBackDemoVideo(bool ret)
    {
        // Re-enabled whatever the result; on success the centred cell's task is unlocked as a
        // video unlock.
        videoBtn.interactable = true;
        if(ret)
        {
            TaskChange(TaskType.video, taskIds[curScrollIndex]);
            GA_Ctrl.GA_EVENT("Pifu", "PifuJieSuo", "Chenggong");

            GA_Ctrl.GA_EVENT("RV", "pifu", "Success");
        }
        else
        {
            GA_Ctrl.GA_EVENT("Pifu", "PifuJieSuo", "Shibai"); 
        }
    }
}
