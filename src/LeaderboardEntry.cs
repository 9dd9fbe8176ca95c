/*
 * Defines the serialisable leaderboard record, a player's name, score, grade and creation time,
 * and a wrapper holding an array of them.
 */
using System;

[Serializable]
public class LeaderboardEntry
{
    public string PlayerName;
    public int Score;
    public string Grade;
    public string DateString;

    public LeaderboardEntry() { }

    public LeaderboardEntry(string playerName, int score, string grade)
    {
        PlayerName = playerName;
        Score = score;
        Grade = grade;
        // "o" is the round-trip ISO 8601 format, taken in UTC, so the string parses back exactly.
        DateString = DateTime.UtcNow.ToString("o");
    }
}

[Serializable]
public class LeaderboardData
{
    public LeaderboardEntry[] Entries;
}
