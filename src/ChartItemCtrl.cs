/*
 * Holds the Inspector references for one leaderboard row, which ChartCtrl fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChartItemCtrl : MonoBehaviour
{
    public Image RankImage, InfoImage;
    public Text RankText, NameText, SizeText;
    public RectTransform Rect;
    public CanvasGroup canvasGroup;
}
