/*
 * Fills one leaderboard row's optional text fields from an entry, with the placement text produced
 * by LeaderboardManager.FormatPlacement and every present field tinted the same colour.
 */
using UnityEngine;
using TMPro;

public class LeaderboardRow : MonoBehaviour
{
    public TMP_Text placementText;
    public TMP_Text nameText;
    public TMP_Text scoreText;
    public TMP_Text gradeText;

    /// <summary>
    /// Any text field left unassigned is skipped, and the entry is read only for fields that exist,
    /// so a row missing its grade text still shows the rest.
    /// </summary>
    public void SetEntry(int placement, LeaderboardEntry entry, Color textColour)
    {
        if (placementText != null)
        {
            placementText.text = LeaderboardManager.FormatPlacement(placement);
            placementText.color = textColour;
        }

        if (nameText != null)
        {
            nameText.text = entry.PlayerName;
            nameText.color = textColour;
        }

        if (scoreText != null)
        {
            scoreText.text = entry.Score.ToString();
            scoreText.color = textColour;
        }

        if (gradeText != null)
        {
            gradeText.text = entry.Grade;
            gradeText.color = textColour;
        }
    }
}
