/*
 * Arms a seaweed mode from a UI button. The next left click on a Seaweed-tagged collider of the
 * focused coral seals that collider's BrokenPiece if it is already snapped, then plays the success
 * sound and fixes the coral. A successful use disarms the tool and resets the cursor and
 * highlight. A click on an unsnapped or piece-less seaweed collider is consumed, and the tool
 * stays armed.
 */
using UnityEngine;

public class SeaweedTool : MonoBehaviour
{
    private bool seaweedActive;

    [Header("Button Visual")]
    public ToolButtonVisual buttonVisual;

    [Header("FMOD")]
    public FMODUnity.EventReference selectToolSFX;
    public FMODUnity.EventReference useToolSuccessSFX;

    private void Update()
    {
        if (seaweedActive && Input.GetMouseButtonDown(0))
        {
            if (GameManager.Instance == null || !GameManager.Instance.IsFocused())
            {
                return;
            }
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(mousePos, Vector2.zero);
            foreach (var hit in hits)
            {
                if (hit.collider != null && hit.collider.CompareTag("Seaweed"))
                {
                    Coral coral = hit.collider.GetComponentInParent<Coral>();
                    if (coral == null) return;
                    if (coral != GameManager.Instance.GetFocusedCoral()) return;
                    // The BrokenPiece must be on the hit collider itself, not on a parent, so the
                    // seaweed collider and the draggable piece are the same object.
                    BrokenPiece broken = hit.collider.GetComponent<BrokenPiece>();
                    if (broken != null && broken.IsSnapped())
                    {
                        broken.Seal();
                        PlayUseToolSFX();
                        coral.OnFixed();
                        seaweedActive = false;
                        if (UICursor.Instance != null) UICursor.Instance.SetBase();
                        if (buttonVisual != null) buttonVisual.SetHighlighted(false);
                    }
                    // Returning here means only the first Seaweed-tagged hit is ever tried,
                    // whether or not it succeeded.
                    return;
                }
            }
        }
    }

    public void SelectSeaweed()
    {
        seaweedActive = true;
        if (UICursor.Instance != null) UICursor.Instance.SetSeaweed();
        if (buttonVisual != null) buttonVisual.SetHighlighted(true);
        PlaySelectToolSFX();
    }

    public void ForceDeactivate()
    {
        seaweedActive = false;
        if (buttonVisual != null) buttonVisual.SetHighlighted(false);
    }

    private void PlaySelectToolSFX()
    {
        if (!selectToolSFX.IsNull)
        {
            FMODUnity.RuntimeManager.PlayOneShot(selectToolSFX);
        }
    }

    private void PlayUseToolSFX()
    {
        if (!useToolSuccessSFX.IsNull)
        {
            FMODUnity.RuntimeManager.PlayOneShot(useToolSuccessSFX);
        }
    }
}
