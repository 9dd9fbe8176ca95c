/*
 * Shows one coral's dead or alive sprite, updating only when UpdateStatus is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoralStatusIndicator : MonoBehaviour
{
    public Coral coral;
    public Image image;

    public Sprite aliveSprite;
    public Sprite deadSprite;

    public void UpdateStatus()
    {
        if (image == null || coral == null) return;

        image.sprite = coral.IsDead() ? deadSprite : aliveSprite;
    }
}
