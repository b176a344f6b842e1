/*
 * Opens and closes the coin shop panel by fading its canvas group. It pauses the shop's path
 * effect while this panel covers a visible shop, and resumes it when the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinShopUICtrl : MonoBehaviour
{
    public Button CloseBtn;
    public Button OpenBtn;
    public Button skinOpenBtn;

    public CanvasGroup cg;
    public ShopUICtrl shopUICtrl;

    void Start()
    {
        CloseBtn.onClick.AddListener(delegate
        {
            Hide();
            if (shopUICtrl.CG.alpha > 0)
            {
                shopUICtrl.pathEffect.Play();
            }
        });

        OpenBtn.onClick.AddListener(delegate
        {
            Show();
        });

        skinOpenBtn.onClick.AddListener(delegate {
            Show();
            if (shopUICtrl.CG.alpha > 0)
            {
                shopUICtrl.pathEffect.Stop();
            }
        });
    }

    void Show()
    {
        cg.DOFade(1f, 0.5f);
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    void Hide()
    {
        // Killing the fade first stops a running fade-in from raising alpha again after it is set
        // to zero.
        cg.DOKill();
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }
}
