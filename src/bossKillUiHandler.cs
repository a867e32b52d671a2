/*
 * Shows or hides this object's Image by switching its colour between imageColor and fully
 * transparent, leaving the component enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class bossKillUiHandler : MonoBehaviour
{
    private Image image;
    public Color imageColor;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    public void showImage()
    {
        image.color = imageColor;
    }

    public void hideImage()
    {
        image.color = Color.clear;
    }
}
