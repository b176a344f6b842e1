/*
 * Holds the main menu's buttons, images and texts plus a current game mode, and swaps the play and
 * left/right switch sprites to match a mode. setButtonModel uses sprite index 0, 1 or 2 for
 * Endless, Battlegrounds or Props, so both arrays need at least three entries; any other mode
 * leaves the sprites unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUICtrl : MonoBehaviour
{
    //资源
    public Sprite[] playsSprite;
    /// <summary>
    /// Indexed like playsSprite, one entry per mode; the left and right images always get the same
    /// sprite.
    /// </summary>
    public Sprite[] switchSprite;

    //组件
    public Button playBtn;
    public Image playViewImg;
    public Text playerText;
    public Text gameModelText;
    public Button rightBtn;
    public Image rightViewImg;
    public Button leftBtn;
    public Image leftViewImg;
    public Button skinBtn;
    public Image mySkin;
    public Text skinName;

    //描述
    GameModel gameModel;
    


    #region unity
    private void Awake()
    {
        // Endless is the starting mode, set before Start runs.
        gameModel = GameModel.Endless;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    
    void OnDestroy()
    {
        
    }
    #endregion

    void init()
    {
       
    }
    /// <summary>
    /// The parameter shadows the gameModel field, so this reads only the argument and leaves the
    /// stored mode unchanged.
    /// </summary>
    void setButtonModel(GameModel gameModel)
    {
        if (gameModel == GameModel.Endless)
        {
            playViewImg.sprite = playsSprite[0];
            rightViewImg.sprite = switchSprite[0];
            leftViewImg.sprite = switchSprite[0];
        }
        else if (gameModel == GameModel.Battlegrounds)
        {
            playViewImg.sprite = playsSprite[1];
            rightViewImg.sprite = switchSprite[1];
            leftViewImg.sprite = switchSprite[1];
        }
        else if (gameModel == GameModel.Props)
        {
            playViewImg.sprite = playsSprite[2];
            rightViewImg.sprite = switchSprite[2];
            leftViewImg.sprite = switchSprite[2];
        }
        
    }
}
