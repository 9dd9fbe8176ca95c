/*
 * Runs one coral's health and issue cycle for a round. BeginRound schedules the first issue after
 * a random delay; once it spawns, health drains each frame until OnFixed clears it and schedules
 * the next, while without an issue health regenerates up to maxHealth. Reaching zero kills the
 * coral, stopping its timers and showing the dead state, and ResetForNewRound returns everything
 * to starting values before the next BeginRound.
 */
using System.Collections;
using UnityEngine;
using Unity.Cinemachine;

public class Coral : MonoBehaviour
{
    public IssueController issueController;
    public CinemachineCamera coralCam;
    public Collider2D focusCollider;

    [Header("Issue Timing")]
    public float firstIssueMin;
    public float firstIssueMax = 45f;
    public float nextIssueMin = 20f;
    public float nextIssueMax = 40f;
    public ScoreManager scoreManager;
    public GameObject alertIcon;

    [Header("Health")]
    public float maxHealth = 100f;
    public float startHealth = 100f;
    public float drainPerSecond = 5f;
    public float regenPerSecond = 10f;

    [Header("Death")]
    public GameObject deadState;
    public GameObject aliveState;
    public AutoPlayOnEnable healthyPoofAutoPlay;

    float health;
    bool hasIssue;
    bool roundActive;
    bool dead;

    void Start()
    {
        hasIssue = false;
        health = startHealth;

        if (deadState != null)
            deadState.SetActive(false);

        if (alertIcon != null)
            alertIcon.SetActive(false);

        if (aliveState != null)
            aliveState.SetActive(false);
    }

    public void BeginRound()
    {
        roundActive = true;

        float delay = Random.Range(firstIssueMin, firstIssueMax);
        // The float overload of Random.Range can return either bound.
        StartCoroutine(IssueTimer(delay));
    }

    public void EndRound()
    {
        roundActive = false;
        // Stops the pending issue timer so no issue spawns after the round ends.
        StopAllCoroutines();

        if (alertIcon != null)
            alertIcon.SetActive(false);

        // A dead coral already cleared its issue and hid the healthy state in Die.
        if (dead) return;

        if (issueController != null)
        {
            issueController.ClearIssue();
            issueController.HideHealthy();
        }
    }

    void Update()
    {
        // Health is frozen outside a round and after death.
        if (dead || !roundActive) return;

        if (hasIssue)
            health -= drainPerSecond * Time.deltaTime;
        else
            health += regenPerSecond * Time.deltaTime;

        // Example: at 3 health with an issue, 5 per second drain and a 1 s frame, health goes to
        // -2, is clamped to 0 and the coral dies.
        health = Mathf.Clamp(health, 0f, maxHealth);

        if (health <= 0f)
            Die();
    }

    IEnumerator IssueTimer(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Rechecked after the wait because the round may have ended or the coral died meanwhile.
        if (!roundActive || dead) yield break;

        SpawnIssue();
    }

    void SpawnIssue()
    {
        hasIssue = true;
        issueController.ActivateRandomIssue();

        if (alertIcon != null)
            alertIcon.SetActive(true);

        Debug.Log(name + " got an issue");
    }

    public void OnFixed()
    {
        // A repeated fix, or a fix with no issue, does nothing, so each issue scores only once.
        if (!hasIssue) return;

        hasIssue = false;
        issueController.ClearIssue();

        if (alertIcon != null)
            alertIcon.SetActive(false);

        if (scoreManager != null) scoreManager.RegisterFix();

        if (GameManager.Instance != null)
            GameManager.Instance.ResetCursor();

        // A fix still scores after the round ends, but no further issue is scheduled.
        if (!roundActive || dead) return;

        float delay = Random.Range(nextIssueMin, nextIssueMax);
        StartCoroutine(IssueTimer(delay));
    }

    void Die()
    {
        dead = true;
        hasIssue = false;
        // Stopping the timer keeps a pending issue from appearing on the dead coral.
        StopAllCoroutines();

        issueController.ClearIssue();
        issueController.HideHealthy();

        if (alertIcon != null)
            alertIcon.SetActive(false);

        if (deadState != null)
            deadState.SetActive(true);
    }

    public void HideAlert()
    {
        if (alertIcon != null)
            alertIcon.SetActive(false);
    }

    public void ShowAlertIfIssue()
    {
        if (alertIcon != null && hasIssue && !dead && roundActive)
            alertIcon.SetActive(true);
    }

    public void EnableFocusCollider()
    {
        if (focusCollider != null)
            focusCollider.enabled = true;
    }

    public void DisableFocusCollider()
    {
        if (focusCollider != null)
            focusCollider.enabled = false;
    }

    public bool HasIssue() => hasIssue;
    public bool IsDead()   => dead;
    public float GetHealth() => health;

    public void ResetForNewRound()
    {
        // Issue timers from the previous round must not fire before BeginRound runs again.
        StopAllCoroutines();

        hasIssue = false;
        dead = false;
        roundActive = false;
        health = startHealth;

        if (deadState != null)
            deadState.SetActive(false);

        if (alertIcon != null)
            alertIcon.SetActive(false);

        if (healthyPoofAutoPlay != null)
            healthyPoofAutoPlay.SkipNextEnable();

        // Hidden first so that ClearIssue enables it again here, and this reset, not the next cure,
        // uses up the skip.
        if (issueController != null)
            issueController.HideHealthy();

        if (issueController != null)
            issueController.ClearIssue();

        if (aliveState != null)
            aliveState.SetActive(false);

        // Restores clicking on the coral, which focusing had disabled.
        EnableFocusCollider();
    }

    public void ShowAlive()
    {
        // A dead coral keeps its dead state and never shows the alive state.
        if (dead) return;

        if (issueController != null)
            issueController.HideHealthy();

        if (alertIcon != null)
            alertIcon.SetActive(false);

        if (aliveState != null)
            aliveState.SetActive(true);
    }
}
