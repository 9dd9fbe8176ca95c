/*
 * Owns focus on one coral. While focusing is enabled and nothing is focused, a left click on a
 * live coral-tagged collider moves the camera there, shows the tools panel, and disables that
 * coral's collider and alert until BackToOverview or a swap restores them. The focused coral's
 * health is written to the text each frame.
 */
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one others reach.
    /// </summary>
    public static GameManager Instance;

    public LayerMask focusLayerMask = ~0;
    private bool canFocus;

    public TextMeshProUGUI healthText;

    public CameraController cameraController;
    public GameObject toolsPanel;

    Coral focusedCoral;
    bool focused;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        toolsPanel.SetActive(false);
    }

    void Update()
    {
        if (canFocus && !focused && Input.GetMouseButtonDown(0))
        {
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction ray only returns a collider lying under the clicked point.
            RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero, Mathf.Infinity, focusLayerMask);
            if (hit.collider != null && hit.collider.CompareTag("Coral"))
            {
                Coral clicked = hit.collider.GetComponent<Coral>();

                if (clicked != null && !clicked.IsDead())
                {
                    FocusCoral(clicked);
                }
            }
        }

        UpdateHealthDisplay();
    }

    void UpdateHealthDisplay()
    {
        if (healthText == null) return;

        if (focused && focusedCoral != null)
        {
            healthText.gameObject.SetActive(true);
            // Rounded to whole points, so 74.6 shows as Health: 75.
            int hp = Mathf.RoundToInt(focusedCoral.GetHealth());
            healthText.text = "Health: " + hp;
        }
        else
        {
            healthText.gameObject.SetActive(false);
        }
    }

    void FocusCoral(Coral coral)
    {
        focusedCoral = coral;
        focused = true;

        cameraController.Focus(coral.coralCam);
        toolsPanel.SetActive(true);

        coral.DisableFocusCollider();
        coral.HideAlert();
    }

    public void BackToOverview()
    {
        if (focusedCoral != null)
        {
            focusedCoral.EnableFocusCollider();
            focusedCoral.ShowAlertIfIssue();
        }

        focused = false;
        focusedCoral = null;

        cameraController.Overview();
        toolsPanel.SetActive(false);

        // Tools are turned off and the cursor returns to its base sprite on leaving focus.
        if (ToolManager.Instance != null) ToolManager.Instance.DeactivateAll();
        ResetCursor();
    }

    public void ResetCursor()
    {
        if (UICursor.Instance != null)
            UICursor.Instance.SetBase();
    }

    public bool IsFocused()
    {
        return focused;
    }

    public void EnableFocus()
    {
        canFocus = true;
    }

    public void DisableFocus()
    {
        canFocus = false;
    }

    /// <summary>
    /// Clears focus without touching the camera, the panel, or the collider and alert of the coral
    /// that was focused.
    /// </summary>
    public void ResetFocusState()
    {
        focused = false;
        focusedCoral = null;
    }

    public Coral GetFocusedCoral()
    {
        return focusedCoral;
    }

    /// <summary>
    /// Moves focus without moving the camera or the tools panel, as CameraController calls it after
    /// focusing the coral camera itself.
    /// </summary>
    public void SwapFocusedCoral(Coral newCoral)
    {
        if (newCoral == null) return;

        if (focusedCoral != null)
        {
            focusedCoral.EnableFocusCollider();
            focusedCoral.ShowAlertIfIssue();
        }

        focusedCoral = newCoral;
        focused = true;

        newCoral.DisableFocusCollider();
        newCoral.HideAlert();

        if (ToolManager.Instance != null) ToolManager.Instance.DeactivateAll();
        ResetCursor();
    }
}
