using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class LeaderboardManager : MonoBehaviour
{
    public static LeaderboardManager Instance;

    private readonly List<LeaderboardEntry> entries = new List<LeaderboardEntry>();

    public IReadOnlyList<LeaderboardEntry> Entries => entries;

    /// <summary>
    /// The name of the most recent entry by date, not the top one, so the last player's name comes
    /// back after a restart too.
    /// </summary>
    public string LastPlayerName
    {
        get
        {
            string lastName = "";
            DateTime latest = DateTime.MinValue;
            foreach (LeaderboardEntry entry in entries)
            {
                DateTime date;
                if (DateTime.TryParse(entry.DateString, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date) && date > latest)
                {
                    latest = date;
                    lastName = entry.PlayerName;
                }
            }
            return lastName;
        }
    }

    void Awake()
    {
        Instance = this;

        // No saved file means an empty board.
        string path = Path.Combine(Application.persistentDataPath, "leaderboard.json");
        if (File.Exists(path))
        {
            LeaderboardData data = JsonUtility.FromJson<LeaderboardData>(File.ReadAllText(path));
            if (data != null && data.Entries != null)
                entries.AddRange(data.Entries);
        }
    }

    /// <summary>
    /// Entries stay highest score first. A new entry goes after every entry with the same score, so
    /// an earlier equal score keeps its place. Returns the 1-based placement.
    /// </summary>
    public int AddEntry(string playerName, int score, string grade)
    {
        int index = 0;
        while (index < entries.Count && entries[index].Score >= score)
            index++;

        entries.Insert(index, new LeaderboardEntry(playerName, score, grade));

        LeaderboardData data = new LeaderboardData();
        data.Entries = entries.ToArray();
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "leaderboard.json"), JsonUtility.ToJson(data));

        return index + 1;
    }

    /// <summary>
    /// English ordinals: 1st, 2nd, 3rd, 4th, but 11th, 12th and 13th, then 21st, 22nd, 103rd.
    /// </summary>
    public static string FormatPlacement(int placement)
    {
        int lastTwo = placement % 100;
        if (lastTwo >= 11 && lastTwo <= 13)
            return placement + "th";

        switch (placement % 10)
        {
            case 1: return placement + "st";
            case 2: return placement + "nd";
            case 3: return placement + "rd";
            default: return placement + "th";
        }
    }
}
