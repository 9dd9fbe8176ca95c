/*
 * Arms a fish-selection mode from a UI button. The next left click over a Fish-tagged collider of
 * the focused coral starts the fish minigame there, and the cursor returns to its base look. The
 * button stays highlighted until the minigame reports its end or ForceDeactivate is called.
 */
using UnityEngine;

public class FishTool : MonoBehaviour
{
    public FishMinigame minigame;
    private bool fishActive;

    [Header("Button Visual")]
    public ToolButtonVisual buttonVisual;

    [Header("FMOD")]
    public FMODUnity.EventReference selectFishSFX;

    private void Update()
    {
        if (fishActive && Input.GetMouseButtonDown(0))
        {
            if (GameManager.Instance == null || !GameManager.Instance.IsFocused())
            {
                return;
            }
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(mousePos, Vector2.zero);
            foreach (var hit in hits)
            {
                if (hit.collider != null && hit.collider.CompareTag("Fish"))
                {
                    Coral coral = hit.collider.GetComponentInParent<Coral>();
                    // Only the first Fish-tagged hit decides the outcome: a missing coral, or one
                    // that is not the focused coral, ends this click without checking later hits,
                    // and the tool stays armed.
                    if (coral == null) return;
                    if (coral != GameManager.Instance.GetFocusedCoral()) return;
                    FishSpawnPoint spawn = coral.GetComponentInChildren<FishSpawnPoint>(true);
                    Transform spawnPoint = spawn != null ? spawn.transform : null;
                    minigame.BeginMinigame(coral, hit.collider.transform, spawnPoint);
                    fishActive = false;
                    if (UICursor.Instance != null) UICursor.Instance.SetBase();
                    return;
                }
            }
        }
    }

    public void SelectFish()
    {
        fishActive = true;
        if (UICursor.Instance != null) UICursor.Instance.SetFish();
        if (buttonVisual != null) buttonVisual.SetHighlighted(true);
        PlaySelectSFX();
    }

    public void OnMinigameEnded()
    {
        if (buttonVisual != null) buttonVisual.SetHighlighted(false);
    }

    public void ForceDeactivate()
    {
        fishActive = false;
        if (buttonVisual != null) buttonVisual.SetHighlighted(false);
    }

    private void PlaySelectSFX()
    {
        if (!selectFishSFX.IsNull)
        {
            FMODUnity.RuntimeManager.PlayOneShot(selectFishSFX);
        }
    }
}
