/*
 * Rebuilds a scrolling leaderboard list from LeaderboardManager.Instance.Entries, instantiating
 * one row per entry under contentParent and tinting the row at a chosen placement. Rows from the
 * previous build are tracked and destroyed first, and an optional message is shown when there are
 * no entries.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LeaderboardUI : MonoBehaviour
{
    public Transform contentParent;
    public LeaderboardRow rowPrefab;
    public TMP_Text emptyMessage;
    public bool refreshOnEnable = true;
    public Color highlightColour = new Color(1f, 0.85f, 0.3f);

    /// <summary>
    /// Zero-based row index; -1 matches no row, so nothing is highlighted.
    /// </summary>
    private int highlightIndex = -1;
    private readonly List<LeaderboardRow> spawnedRows = new List<LeaderboardRow>();

    private void OnEnable()
    {
        if (refreshOnEnable)
            Refresh();
    }

    /// <summary>
    /// Placement is one-based, so placement 1 highlights row index 0; it takes effect on the next
    /// Refresh.
    /// </summary>
    public void SetHighlightedPlacement(int placement)
    {
        highlightIndex = placement - 1;
    }

    public void Refresh()
    {
        if (contentParent == null) return;

        foreach (LeaderboardRow row in spawnedRows)
        {
            if (row != null) Destroy(row.gameObject);
        }
        spawnedRows.Clear();

        IReadOnlyList<LeaderboardEntry> entries = LeaderboardManager.Instance.Entries;

        // The empty message is toggled before either early return, so it is correct even when
        // rowPrefab is unassigned.
        if (emptyMessage != null)
            emptyMessage.gameObject.SetActive(entries.Count == 0);

        if (entries.Count == 0) return;
        if (rowPrefab == null) return;

        for (int i = 0; i < entries.Count; i++)
        {
            LeaderboardEntry entry = entries[i];
            LeaderboardRow row = Instantiate(rowPrefab, contentParent);
            // Rows follow the manager's list order, so the third entry is shown as placement 3.
            int placement = i + 1;
            bool isHighlighted = i == highlightIndex;
            row.SetEntry(placement, entry, isHighlighted ? highlightColour : Color.white);
            spawnedRows.Add(row);
        }
    }
}
