/*
 * Arms a needle mode from a UI button. The next left click on a Garbage-tagged collider of the
 * focused coral fixes that coral at once, disarms the tool and resets both the cursor and the
 * button highlight.
 */
using UnityEngine;

public class NeedleTool : MonoBehaviour
{
    private bool needleActive;

    [Header("Button Visual")]
    public ToolButtonVisual buttonVisual;

    [Header("FMOD")]
    public FMODUnity.EventReference selectToolSFX;

    private void Update()
    {
        if (needleActive && Input.GetMouseButtonDown(0))
        {
            if (GameManager.Instance == null || !GameManager.Instance.IsFocused())
            {
                return;
            }
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Unlike the other tools, this takes a single hit from the point query, so only the
            // one collider Unity reports under the cursor is checked for the Garbage tag.
            RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);
            if (hit.collider != null && hit.collider.CompareTag("Garbage"))
            {
                Coral coral = hit.collider.GetComponentInParent<Coral>();
                // A missing coral, or one that is not the focused coral, leaves the tool armed.
                if (coral == null) return;
                if (coral != GameManager.Instance.GetFocusedCoral()) return;
                coral.OnFixed();
                needleActive = false;
                if (UICursor.Instance != null) UICursor.Instance.SetBase();
                if (buttonVisual != null) buttonVisual.SetHighlighted(false);
            }
        }
    }

    public void SelectNeedle()
    {
        needleActive = true;
        if (UICursor.Instance != null) UICursor.Instance.SetNeedle();
        if (buttonVisual != null) buttonVisual.SetHighlighted(true);
        PlaySelectSFX();
    }

    public void ForceDeactivate()
    {
        needleActive = false;
        if (buttonVisual != null) buttonVisual.SetHighlighted(false);
    }

    private void PlaySelectSFX()
    {
        if (!selectToolSFX.IsNull)
        {
            FMODUnity.RuntimeManager.PlayOneShot(selectToolSFX);
        }
    }
}
