/*
 * Component holding Inspector-set image and text references, plus an award count hidden from the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SignItemCtrl : MonoBehaviour
{
    public Image GoodImage;
    public Text describText;
    public Image GouGouImage;
    public Image Mask;

    //当前物品奖励数量
    [HideInInspector]
    public int awardNum;
}
