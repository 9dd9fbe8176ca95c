/*
 * Runs one round of play from menu to results: StartGame or PlayAgain resets corals and score,
 * blends the camera to the overview, then runs a number countdown before BeginRound starts the
 * timer, music and each coral. Update counts the timer down while roundActive is set and redraws
 * the clock, and when it reaches zero EndRound shuts down focus, minigames, panels and audio.
 * EndSequence then shows the overview, moves to the end camera and asks the score manager for the
 * result before showing the round-end panel, from which OpenNameInputPanel leads to name entry.
 * The steps are chained coroutines, each starting the next after its waits.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class RoundManager : MonoBehaviour
{
    public Coral[] corals;
    public GameObject mainMenuPanel;
    public GameObject roundEndPanel;
    public GameObject nameInputPanel;
    public GameObject leaderboardPanel;
    public GameObject countdownPanel;
    public GameObject toolsPanel;
    public FishMinigame fishMinigame;
    public IceQTE iceQTE;
    public GameObject qtePanel;
    public GameObject healthText;
    public TMPro.TextMeshProUGUI timerText;
    public TextMeshProUGUI countdownText;
    public CameraController cameraController;
    public ScoreManager scoreManager;
    [Header("Timer Urgency")]
    public float urgencyThreshold = 10f;
    public Color urgencyColor = Color.red;
    public Color normalColor = Color.white;
    public float urgencyPulseSpeed = 4f;
    public float urgencyPulseAmount = 0.15f;

    /// <summary>
    /// Round duration in seconds; the default 150 shows as "2:30" when the round begins.
    /// </summary>
    public float roundLength = 150f;
    public int countdownFrom = 3;
    public float endCameraDelay = 1f;
    public float overviewPauseTime = 2f;

    // Blend times can be tuned straight from the Inspector
    [Header("Camera Blend Times")]
    public float menuToOverviewBlend = 1.5f;
    public float endToOverviewBlend = 1.5f;
    public float endToMenuBlend = 1.5f;

    /// <summary>
    /// Seconds remaining, set from roundLength only in BeginRound; roundActive gates Update so the
    /// countdown and EndRound run only during play.
    /// </summary>
    private float timer;
    private bool roundActive;
    public SpongeTool spongeTool;

    void Start()
    {
        // Start game in Main Menu camera so the panel isn't just floating awkwardly
        if (cameraController != null)
            cameraController.MainMenu();

        if (mainMenuPanel != null) mainMenuPanel.SetActive(true);
        if (roundEndPanel != null) roundEndPanel.SetActive(false);
        if (nameInputPanel != null) nameInputPanel.SetActive(false);
        if (leaderboardPanel != null) leaderboardPanel.SetActive(false);
        if (countdownPanel != null) countdownPanel.SetActive(false);
        if (toolsPanel != null) toolsPanel.SetActive(false);
        if (timerText != null) timerText.gameObject.SetActive(false);
        if (healthText != null) healthText.SetActive(false);
    }

    /// <summary>
    /// Reset runs before the camera blend, so corals and score are already cleared while the
    /// overview is shown.
    /// </summary>
    public void StartGame()
    {
        if (mainMenuPanel != null) mainMenuPanel.SetActive(false);
        ResetGameState();
        StartCoroutine(MenuToCountdown(menuToOverviewBlend));
    }

    /// <summary>
    /// Same flow as StartGame but uses endToOverviewBlend, as it starts from the leaderboard view
    /// rather than the menu camera.
    /// </summary>
    public void PlayAgain()
    {
        if (leaderboardPanel != null) leaderboardPanel.SetActive(false);
        ResetGameState();
        StartCoroutine(MenuToCountdown(endToOverviewBlend));
    }

    /// <summary>
    /// Nothing is reset here; the reset happens when the next game starts.
    /// </summary>
    public void ReturnToMainMenu()
    {
        if (leaderboardPanel != null) leaderboardPanel.SetActive(false);
        StartCoroutine(EndToMainMenu());
    }

    /// <summary>
    /// Focus is disabled for the whole blend and countdown and re-enabled only in BeginRound, so
    /// the corals can't be focused before the round starts.
    /// </summary>
    IEnumerator MenuToCountdown(float blendTime)
    {
        if (GameManager.Instance != null)
            GameManager.Instance.DisableFocus();

        if (cameraController != null)
            cameraController.Overview();

        yield return new WaitForSeconds(blendTime);

        if (timerText != null)
            timerText.gameObject.SetActive(true);

        // Started as a separate coroutine, so this one ends here while the countdown carries on.
        StartCoroutine(StartCountdown());
    }

    IEnumerator EndToMainMenu()
    {
        if (cameraController != null)
            cameraController.MainMenu();

        yield return new WaitForSeconds(endToMenuBlend);
        if (mainMenuPanel != null) mainMenuPanel.SetActive(true);
    }

    IEnumerator StartCountdown()
    {
        if (countdownPanel != null)
            countdownPanel.SetActive(true);

        // With countdownFrom 3 this shows "3", "2", "1" then "Go!", one second each, so BeginRound
        // runs four seconds after the timer appears; with 0 or less it goes straight to "Go!".
        for (int i = countdownFrom; i > 0; i--)
        {
            countdownText.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }

        countdownText.text = "Go!";
        yield return new WaitForSeconds(1f);

        if (countdownPanel != null)
            countdownPanel.SetActive(false);

        BeginRound();
    }

    /// <summary>
    /// Public, so it can also start a round directly without the countdown; it resets the timer
    /// itself, which ResetGameState does not.
    /// </summary>
    public void BeginRound()
    {
        timer = roundLength;
        roundActive = true;

        if (GameManager.Instance != null)
            GameManager.Instance.EnableFocus();

        if (MusicManager.Instance != null)
            MusicManager.Instance.StartGameplayMusic();

        // Enable the fade sound on the sponge tool at the start of each round
        if (spongeTool != null)
            spongeTool.enabled = true;

        foreach (Coral coral in corals)
        {
            if (coral != null)
                coral.BeginRound();
        }
    }

    void Update()
    {
        if (!roundActive)
            return;

        // Time.deltaTime follows scaled time, so the round clock pauses with Time.timeScale at 0.
        timer -= Time.deltaTime;
        UpdateTimerDisplay();

        // EndRound clears roundActive, so this fires once per round even though timer may dip a
        // frame's worth below zero.
        if (timer <= 0f)
            EndRound();
    }

    void UpdateTimerDisplay()
    {
        if (timerText == null)
            return;

        // Clamping stops a slightly negative timer from printing as "-1:59"; e.g. 75.4 seconds
        // gives minutes 1 and seconds 15, shown as "1:15".
        float timeLeft = Mathf.Max(timer, 0f);
        int minutes = Mathf.FloorToInt(timeLeft / 60f);
        int seconds = Mathf.FloorToInt(timeLeft % 60f);
        timerText.text = $"{minutes}:{seconds:00}";

        // The timer > 0 test makes the final "0:00" frame drop back to normal colour and scale.
        if (timer <= urgencyThreshold && timer > 0f)
        {
            timerText.color = urgencyColor;
            // Scale swings between 1 minus and 1 plus urgencyPulseAmount, so the defaults give
            // 0.85 to 1.15 with a period of about 1.57 seconds (2π / 4).
            float pulse = 1f + Mathf.Sin(Time.time * urgencyPulseSpeed) * urgencyPulseAmount;
            timerText.transform.localScale = Vector3.one * pulse;
        }
        else
        {
            timerText.color = normalColor;
            timerText.transform.localScale = Vector3.one;
        }
    }

    void EndRound()
    {
        roundActive = false;

        if (GameManager.Instance != null)
        {
            GameManager.Instance.DisableFocus();
            // Resetting focus here, as well as in ResetGameState, leaves the end-of-round camera
            // and cursor free of any coral that was focused when time ran out.
            GameManager.Instance.ResetFocusState();
        }
            
        if (MusicManager.Instance != null)
            MusicManager.Instance.StartHubMusic();

        foreach (Coral coral in corals)
        {
            if (coral != null)
                coral.EndRound();
        }

        if (GameManager.Instance != null)
            GameManager.Instance.ResetCursor();

        // Close all game panels
        if (toolsPanel != null) toolsPanel.SetActive(false);
        if (countdownPanel != null) countdownPanel.SetActive(false);
        if (nameInputPanel != null) nameInputPanel.SetActive(false);
        if (leaderboardPanel != null) leaderboardPanel.SetActive(false);
        if (roundEndPanel != null) roundEndPanel.SetActive(false);
        if (timerText != null) timerText.gameObject.SetActive(false);
        if (healthText != null) healthText.SetActive(false);

        // Force close QTE so it doesn't reappear when switching cameras
        if (qtePanel != null) qtePanel.SetActive(false);
        if (qtePanel != null)
        {
            Debug.Log("RoundManager.EndRound disabling qtePanel");
            qtePanel.SetActive(false);
        }

        // Force stop minigames just in case they were open when time ran out
        if (fishMinigame != null) fishMinigame.StopMinigame();
        if (iceQTE != null) iceQTE.StopQTE();

        // Ensure any lingering sound from the sponge tool is stopped when the round timer ends
        if (spongeTool != null)
            spongeTool.ForceStopAudio();

        // Everything above is immediate; only the camera moves and the scoring wait for
        // EndSequence's pauses.
        StartCoroutine(EndSequence());
    }

    IEnumerator EndSequence()
    {
        if (cameraController != null)
            cameraController.Overview();

        // Corals still alive at the end are marked visually during the overview pause, before the
        // score is shown.
        foreach (Coral coral in corals)
        {
            if (coral != null && !coral.IsDead())
                coral.ShowAlive();
        }

        yield return new WaitForSeconds(overviewPauseTime);

        if (cameraController != null)
            cameraController.EndGame();

        // The score is calculated only after the end camera has had endCameraDelay seconds to
        // settle.
        yield return new WaitForSeconds(endCameraDelay);

        if (scoreManager != null)
            scoreManager.CalculateAndShow();

        if (roundEndPanel != null)
            roundEndPanel.SetActive(true);
}

    /// <summary>
    /// Removing the spawned rank letter leaves finalScore and finalGrade untouched, so the name
    /// entry step can still read them from the score manager.
    /// </summary>
    public void OpenNameInputPanel()
    {
        roundEndPanel.SetActive(false);

        if (scoreManager != null)
            scoreManager.ClearRankImage();

        if (nameInputPanel != null)
            nameInputPanel.SetActive(true);
    }

    public float GetTimeLeft() => timer;
    public bool IsRoundActive() => roundActive;

    /// <summary>
    /// The timer is not touched here; BeginRound sets it when the new round actually starts.
    /// </summary>
    void ResetGameState()
    {
        if (GameManager.Instance != null)
            GameManager.Instance.ResetFocusState();

        foreach (Coral coral in corals)
        {
            if (coral != null)
                coral.ResetForNewRound();
        }

        if (scoreManager != null)
            scoreManager.ResetForNewRound();
    }
}
