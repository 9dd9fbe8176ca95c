/*
 * Prefills the name field with the last saved player name each time the panel is enabled. On
 * submit it stores the name with the final score and grade, highlights the returned placement and
 * switches to the leaderboard panel.
 */
using UnityEngine;
using TMPro;

public class NameInputPanel : MonoBehaviour
{
    public TMP_InputField nameInput;
    public GameObject thisPanel;
    public GameObject leaderboardPanel;
    public LeaderboardUI leaderboardUI;
    public ScoreManager scoreManager;

    // Always called when panel becomes visible
    private void OnEnable()
    {
        if (nameInput != null)
        {
            nameInput.text = LeaderboardManager.Instance.LastPlayerName;
        }
    }

    public void SubmitName()
    {
        // Without an input field, the entry is stored under the name Player.
        string playerName = nameInput != null ? nameInput.text : "Player";
        int finalScore = scoreManager.GetFinalScore();
        string grade = scoreManager.GetFinalGrade();

        int newPlacement = LeaderboardManager.Instance.AddEntry(playerName, finalScore, grade);

        if (leaderboardUI != null)
        {
            leaderboardUI.SetHighlightedPlacement(newPlacement);
        }

        thisPanel.SetActive(false);
        leaderboardPanel.SetActive(true);
    }
}
