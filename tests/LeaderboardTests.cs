/*
 * Checks the leaderboard's ordering, ordinal text and saving on a LeaderboardManager added to a
 * bare GameObject after a host reset, each test with a new temporary data folder. Parallel runs
 * are off for the assembly because the tests share the static data path, console and host.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LeaderboardTests
{
    static LeaderboardManager NewManager(string folder)
    {
        Application.persistentDataPath = folder;
        return new GameObject("Leaderboard").AddComponent<LeaderboardManager>();
    }

    static string NewFolder()
    {
        Host.Reset();
        return Directory.CreateTempSubdirectory("reef-board-").FullName;
    }

    [Fact]
    public void EqualScoreGoesAfterTheEarlierOne()
    {
        LeaderboardManager board = NewManager(NewFolder());

        Assert.Equal(1, board.AddEntry("Ann", 500, "B"));
        Assert.Equal(2, board.AddEntry("Bob", 300, "D"));
        // AddEntry returns the 1-based place: Cy ties Ann at 500 and goes after her, at 2.
        Assert.Equal(2, board.AddEntry("Cy", 500, "B"));
        Assert.Equal(1, board.AddEntry("Di", 900, "S"));

        Assert.Equal(new[] { "Di", "Ann", "Cy", "Bob" }, new[] { board.Entries[0].PlayerName, board.Entries[1].PlayerName, board.Entries[2].PlayerName, board.Entries[3].PlayerName });
    }

    [Theory]
    [InlineData(1, "1st")]
    [InlineData(2, "2nd")]
    [InlineData(3, "3rd")]
    [InlineData(4, "4th")]
    [InlineData(11, "11th")]
    [InlineData(13, "13th")]
    [InlineData(111, "111th")]
    public void PlacementIsAnEnglishOrdinal(int placement, string expected)
    {
        Assert.Equal(expected, LeaderboardManager.FormatPlacement(placement));
    }

    [Fact]
    public void BoardAndLastNameSurviveARestart()
    {
        string folder = NewFolder();
        LeaderboardManager first = NewManager(folder);
        // The last name starts empty and then follows the latest entry, Late, not the top one; it
        // survives the reset along with both entries.
        Assert.Equal("", first.LastPlayerName);
        first.AddEntry("Top", 900, "S");
        first.AddEntry("Late", 100, "F");

        Host.Reset();
        LeaderboardManager second = NewManager(folder);

        Assert.Equal(2, second.Entries.Count);
        Assert.Equal("Top", second.Entries[0].PlayerName);
        Assert.Equal("Late", second.LastPlayerName);
    }
}
