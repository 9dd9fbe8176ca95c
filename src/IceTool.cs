/*
 * Arms an ice-selection mode from a UI button. The next left click on an Ice-tagged collider of
 * the focused coral opens the QTE for that coral and resets the cursor. The button highlight is
 * cleared only when the QTE reports its end or ForceDeactivate runs.
 */
using UnityEngine;

public class IceTool : MonoBehaviour
{
    public IceQTE qte;
    private bool iceActive;

    [Header("Button Visual")]
    public ToolButtonVisual buttonVisual;

    [Header("FMOD")]
    public FMODUnity.EventReference selectIceSFX;

    private void Update()
    {
        if (iceActive && Input.GetMouseButtonDown(0))
        {
            // A click while unfocused is dropped, and the tool stays armed.
            if (GameManager.Instance == null || !GameManager.Instance.IsFocused()) return;

            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(mousePos, Vector2.zero);
            foreach (var hit in hits)
            {
                if (hit.collider != null && hit.collider.CompareTag("Ice"))
                {
                    Coral coral = hit.collider.GetComponentInParent<Coral>();
                    // Only the first Ice-tagged hit is considered; a missing coral, or one that is
                    // not the focused coral, ends the click with the tool still armed.
                    if (coral == null) return;
                    if (coral != GameManager.Instance.GetFocusedCoral()) return;
                    qte.BeginQTE(coral);
                    iceActive = false;
                    if (UICursor.Instance != null) UICursor.Instance.SetBase();
                    return;
                }
            }
        }
    }

    public void SelectIce()
    {
        iceActive = true;
        if (UICursor.Instance != null) UICursor.Instance.SetIce();
        if (buttonVisual != null) buttonVisual.SetHighlighted(true);
        PlaySelectSFX();
    }

    public void OnQTEEnded()
    {
        if (buttonVisual != null) buttonVisual.SetHighlighted(false);
    }

    public void ForceDeactivate()
    {
        iceActive = false;
        if (buttonVisual != null) buttonVisual.SetHighlighted(false);
    }

    private void PlaySelectSFX()
    {
        if (!selectIceSFX.IsNull)
        {
            FMODUnity.RuntimeManager.PlayOneShot(selectIceSFX);
        }
    }
}
