/*
 * Holds the UI pieces of one skin entry and lets callers start or stop its particle effect through
 * Play and Stop.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinItemUI : MonoBehaviour
{
    public Image skinImage;
    public Button priceBtn;
    public Text priceText;
    public GameObject go;
    public Image coinIcon;
    public ParticleSystem particleSystem;
    public Material material;

    public void Play()
    {
        particleSystem.Play();
    }

    public void Stop()
    {
        particleSystem.Stop();
    }

}
