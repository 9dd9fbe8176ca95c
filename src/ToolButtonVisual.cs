/*
 * Swaps a UI Image between normal and highlighted sprites for a tool button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolButtonVisual : MonoBehaviour
{
    public Image buttonImage;
    public Sprite normalSprite;
    public Sprite highlightedSprite;

    // called from tool scipts
    public void SetHighlighted(bool highlighted)
    {

        if (buttonImage == null)
            return;

        buttonImage.sprite = highlighted ? highlightedSprite : normalSprite;

        // Only highlighting registers with the manager; unhighlighting leaves its record
        // unchanged, so the manager may still point at this button.
        if (highlighted && ToolButtonManager.Instance != null)
            ToolButtonManager.Instance.OnHighlighted(this);
    }

    // called ONLY by ToolButtonManager to force unhighlight without recursion warnings
    public void SetUnhighlightedDirect()
    {
        if (buttonImage == null)
            return;

        buttonImage.sprite = normalSprite;
    }
}
