/*
 * Drives the sponge tool from mouse input each frame. After SelectSponge, pressing the left button
 * starts an FMOD loop. Holding it erases the ErasableSprite on a collider tagged Sponge under the
 * cursor, but only if its Coral is the one GameManager has focused. Releasing the button ends the
 * stroke and deselects the tool. ForceStopAudio locks input until SelectSponge is called again.
 */
using UnityEngine;
using FMOD.Studio;
using FMODUnity;

public class SpongeTool : MonoBehaviour
{
    public int eraseRadius = 12;

    [Range(0f, 1f)]
    public float cleanThreshold = 0.9f;

    private bool spongeActive;
    private bool isHolding;
    private bool inputLocked;

    [Header("Button Visual")]
    public ToolButtonVisual buttonVisual;

    [Header("FMOD")]
    public EventReference selectToolSFX;
    public EventReference holdLoopSFX;

    /// <summary>
    /// At most one loop instance exists, because each start or stop releases and clears the
    /// previous handle.
    /// </summary>
    private FMOD.Studio.EventInstance holdLoopInstance;

    void Update()
    {
        // Checked every frame, so the loop is stopped whenever the tool is locked or inactive.
        if (inputLocked)
        {
            StopHoldLoop();
            return;
        }

        if (!spongeActive)
        {
            StopHoldLoop();
            return;
        }

        if (GameManager.Instance == null || !GameManager.Instance.IsFocused())
            return;

        if (Input.GetMouseButtonDown(0))
        {
            StartHoldLoop();
            isHolding = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            StopHoldLoop();

            // Only a press made while the tool was active deselects it, so one stroke uses up one
            // selection.
            if (isHolding)
            {
                isHolding = false;
                ForceDeselect();
            }
        }

        if (!Input.GetMouseButton(0))
            return;

        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Only the first Sponge-tagged hit is handled; the method returns after it even when its
        // coral is not the focused one.
        Collider2D[] hits = Physics2D.OverlapCircleAll(mousePos, 0.05f);

        foreach (Collider2D hit in hits)
        {
            if (hit != null && hit.CompareTag("Sponge"))
            {
                Coral coral = hit.GetComponentInParent<Coral>();

                if (coral == null || coral != GameManager.Instance.GetFocusedCoral())
                    return;

                ErasableSprite erasable = hit.GetComponent<ErasableSprite>();

                if (erasable != null)
                    erasable.EraseAtWorldPoint(mousePos, eraseRadius, cleanThreshold);

                return;
            }
        }
    }

    public void SelectSponge()
    {
        inputLocked = false;
        spongeActive = true;

        if (UICursor.Instance != null)
            UICursor.Instance.SetSponge();

        if (buttonVisual != null)
            buttonVisual.SetHighlighted(true);

        PlaySelectSFX();
    }

    /// <summary>
    /// Unlike ForceDeactivate, this also resets the cursor.
    /// </summary>
    void ForceDeselect()
    {
        spongeActive = false;

        if (UICursor.Instance != null)
            UICursor.Instance.SetBase();

        if (buttonVisual != null)
            buttonVisual.SetHighlighted(false);

        StopHoldLoop();
    }

    /// <summary>
    /// Leaves the cursor as it is; ToolManager.DeactivateAll calls this for every tool.
    /// </summary>
    public void ForceDeactivate()
    {
        spongeActive = false;
        isHolding = false;
        StopHoldLoop();

        if (buttonVisual != null)
            buttonVisual.SetHighlighted(false);
    }

    void StartHoldLoop()
    {
        if (holdLoopInstance.isValid())
        {
            holdLoopInstance.stop(STOP_MODE.IMMEDIATE);
            holdLoopInstance.release();
            holdLoopInstance.clearHandle();
        }

        holdLoopInstance = RuntimeManager.CreateInstance(holdLoopSFX);
        holdLoopInstance.start();
    }

    void StopHoldLoop()
    {
        if (holdLoopInstance.isValid())
        {
            FMOD.Studio.PLAYBACK_STATE state;
            holdLoopInstance.getPlaybackState(out state);

            // Stop is skipped for an already stopped instance, but it is still released and its
            // handle cleared so isValid turns false.
            if (state != FMOD.Studio.PLAYBACK_STATE.STOPPED)
                holdLoopInstance.stop(STOP_MODE.IMMEDIATE);

            holdLoopInstance.release();
            holdLoopInstance.clearHandle();
        }
    }

    void PlaySelectSFX()
    {
        if (!selectToolSFX.IsNull)
            RuntimeManager.PlayOneShot(selectToolSFX);
    }

    void OnDisable()
    {
        StopHoldLoop();
        spongeActive = false;
        isHolding = false;
    }
    /// <summary>
    /// Sets inputLocked, which keeps Update idle until SelectSponge clears it.
    /// </summary>
    public void ForceStopAudio()
    {
        inputLocked = true;
        spongeActive = false;
        isHolding = false;
        StopHoldLoop();
        if (UICursor.Instance != null)
            UICursor.Instance.SetBase();
    }
}
