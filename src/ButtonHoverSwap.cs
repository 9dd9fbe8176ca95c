/*
 * Swaps an Image's sprite between a normal and a hover sprite as the pointer enters and leaves,
 * through the EventSystem pointer callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonHoverSwap : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image buttonImage;
    public Sprite normalSprite;
    public Sprite hoverSprite;

    void Start()
    {
        // Each swap is skipped when the image or the wanted sprite is unassigned, so the current
        // sprite stays.
        if (buttonImage != null && normalSprite != null)
            buttonImage.sprite = normalSprite;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (buttonImage != null && hoverSprite != null)
            buttonImage.sprite = hoverSprite;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (buttonImage != null && normalSprite != null)
            buttonImage.sprite = normalSprite;
    }
}
