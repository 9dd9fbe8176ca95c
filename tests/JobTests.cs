/*
 * Plays each job end to end through the Play helpers. Each test boots a scene with its own data
 * folder and drives it with text commands such as click, wait, down, move, hover, type and key. It
 * then reads back which objects are active, sprite names, camera priorities and the captured
 * console output. Most tests start from Round, which opens play from the menu and fixes which
 * coral falls ill and with which issue. The waits build on one another: Round's 5.6 s is the 1.5 s
 * overview, four 1 s countdown steps and a 0.1 s margin, as StartRound checks.
 */
using System.Linq;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.Video;
using Xunit;
using static Play;
using Issue = IssueController.IssueType;

/// <summary>One test a job of ../shared/JOBS.md, played through the example's scenes.</summary>
public class JobTests
{
    /// <summary>
    /// The tests read priority 20 as the camera in use and 0 as one that was dropped, as Next shows
    /// by moving the 20 from Coral1 to Coral2.
    /// </summary>
    static int Priority(string cam) => Get<CinemachineCamera>("Cameras/" + cam).Priority;

    [Fact]
    public void Intro_VideoPlaysThenTheReefLoadsWithTheMainMenu()
    {
        Boot("Intro");
        Assert.True(Get<VideoPlayer>("Cutscene").isPlaying);
        // At 2.5 s the reef's Canvas must not exist yet, and by 3.5 s the intro has logged its end
        // and opened the menu, so the clip ends between the two.
        Do("wait 2.5");
        Assert.DoesNotContain(Host.Roots, r => r.name == "Canvas");
        Do("wait 1");
        Assert.Contains("Intro Finished", Output.ToString());
        Assert.True(Active("Canvas/MainMenu"));
        Assert.Equal(20, Priority("MainMenu"));
    }

    [Fact]
    public void MainMenu_TutorialPagesCreditsAndQuit()
    {
        Boot();
        Do("click Canvas/MainMenu/Tutorial");
        Assert.True(Active("Canvas/MainMenu/TutorialPanel/Page1"));
        // Close stays hidden until the last page, and on page 3 Forward hides instead, so the
        // three pages are bounded at both ends.
        Assert.False(Active("Canvas/MainMenu/TutorialPanel/Close"));
        Do("click Canvas/MainMenu/TutorialPanel/Forward", "click Canvas/MainMenu/TutorialPanel/Forward");
        Assert.True(Active("Canvas/MainMenu/TutorialPanel/Page3"));
        Assert.False(Active("Canvas/MainMenu/TutorialPanel/Page2"));
        Assert.False(Active("Canvas/MainMenu/TutorialPanel/Forward"));
        Do("click Canvas/MainMenu/TutorialPanel/Back");
        Assert.True(Active("Canvas/MainMenu/TutorialPanel/Page2"));
        Do("click Canvas/MainMenu/TutorialPanel/Forward", "click Canvas/MainMenu/TutorialPanel/Close");
        Assert.False(Active("Canvas/MainMenu/TutorialPanel"));

        Do("click Canvas/MainMenu/Credits");
        Assert.True(Active("Canvas/MainMenu/CreditsPanel"));
        Do("click Canvas/MainMenu/CreditsPanel/Close");
        Assert.False(Active("Canvas/MainMenu/CreditsPanel"));

        Do("click Canvas/MainMenu/Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void StartRound_OverviewTimerCountdownMusicAndCorals()
    {
        Boot();
        // A zero first-issue delay means Coral1 must already be ill once the countdown is over;
        // the other corals keep their scene delays.
        Coral(1).firstIssueMin = Coral(1).firstIssueMax = 0f;
        Do("click Canvas/MainMenu/Start");
        Assert.False(Active("Canvas/MainMenu"));
        Assert.Equal(20, Priority("Overview"));
        Assert.False(Active("Canvas/Timer"));
        Do("wait 1.5");
        Assert.True(Active("Canvas/Timer"));
        foreach (string shown in new[] { "3", "2", "1", "Go!" })
        {
            Assert.Equal(shown, Text("Canvas/Countdown/Text"));
            Do("wait 1");
        }
        // 0.1 s past Go! the countdown has gone and gameplay music has started; this 5.6 s total
        // is what Round waits.
        Do("wait 0.1");
        Assert.False(Active("Canvas/Countdown"));
        Assert.Contains("sound: start event:/Music/Gameplay", Output.ToString());
        Assert.True(Coral(1).HasIssue());
    }

    [Fact]
    public void RoundClock_CountsDownPulsesRedAndEndsTheRound()
    {
        Boot();
        // With a 12 s round and 1.2 s waited, under 11 s remain, yet the clock reads 0:10, so the
        // shown seconds drop the fraction.
        Get<RoundManager>("Game").roundLength = 12f;
        Round();
        Do("wait 1.2");
        Assert.Equal("0:10", Text("Canvas/Timer"));
        Assert.Equal(Color.white, Get<TMPro.TMP_Text>("Canvas/Timer").color);
        // At 2.5 s in, with 9.5 s left, the timer is red and its scale pulses away from one.
        Do("wait 1.3");
        Assert.Equal(Color.red, Get<TMPro.TMP_Text>("Canvas/Timer").color);
        Assert.NotEqual(Vector3.one, Obj("Canvas/Timer").transform.localScale);
        // Focusing Coral2 before the last 9.5 s checks that the round's end returns the camera to
        // Overview and hides Tools even mid-focus.
        Do("click Coral2", "wait 9.5");
        Assert.False(Active("Canvas/Timer"));
        Assert.False(Active("Canvas/Tools"));
        // Index 0 is the rest of the last Gameplay stop line, so index 1 is the next line; it must
        // start the Hub music, which fixes the order of the swap.
        Assert.EndsWith("sound: start event:/Music/Hub", Output.ToString().Split("sound: stop event:/Music/Gameplay").Last().Split('\n')[1].Trim());
        Assert.True(Active("Coral2/Alive"));
        Assert.Equal(20, Priority("Overview"));
        // The End camera takes over 2 s after the round ends, and the RoundEnd panel follows 1 s
        // later.
        Do("wait 2");
        Assert.Equal(20, Priority("End"));
        Assert.False(Active("Canvas/RoundEnd"));
        Do("wait 1");
        Assert.True(Active("Canvas/RoundEnd"));
    }

    [Fact]
    public void Corals_FallIllDrainWithAPulsingAlertAndDie()
    {
        Boot();
        Coral coral = Round(1, Issue.Hot);
        Assert.True(Active("Coral1/Alert"));
        Assert.True(Active("Coral1/Hot"));
        Do("wait 2");
        // Health 89 to 91 after 2 s means about 5 per second, so a full coral empties in roughly
        // 20 s, which the later waits reach.
        Assert.InRange(coral.GetHealth(), 89f, 91f);
        Do("click Coral1", "wait 0.4", "click Canvas/Tools/Back", "click Coral1", "wait 0.4", "click Canvas/Tools/Back");
        // While health is high the alert peaks at about 1.04 to 1.05 in scale; after 14 s more the
        // peak must be over 0.1 larger and the alert sound has played.
        float calm = MaxAlertScale();
        Assert.InRange(calm, 1.04f, 1.05f);
        Do("wait 14");
        Assert.True(MaxAlertScale() > calm + 0.1f);
        Assert.Contains("sound: one-shot event:/SFX/Alert", Output.ToString());
        Do("wait 4.5");
        Assert.True(coral.IsDead());
        Assert.True(Active("Coral1/Dead"));
        Assert.False(Active("Coral1/Alert"));
    }

    /// <summary>
    /// Keeps the largest x scale of Coral1's alert over 120 stepped frames, so the pulse's peak is
    /// caught whatever phase sampling starts in.
    /// </summary>
    static float MaxAlertScale()
    {
        float max = 0f;
        for (int i = 0; i < 120; i++)
        {
            Game.Step();
            max = Mathf.Max(max, Obj("Coral1/Alert").transform.localScale.x);
        }
        return max;
    }

    [Fact]
    public void Focus_ZoomsShowsToolsAndHealthAndStepsBetweenCorals()
    {
        Boot();
        Round();
        Do("click Coral1");
        Assert.Equal(20, Priority("Coral1"));
        Assert.True(Active("Canvas/Tools"));
        Assert.Equal("Health: 100", Text("Canvas/Health"));
        // Next and Previous move priority 20 between coral cameras and drop the old one to 0; Back
        // returns it to Overview and hides Tools and Health.
        Do("click Canvas/Tools/Next");
        Assert.Equal(20, Priority("Coral2"));
        Assert.Equal(0, Priority("Coral1"));
        Do("click Canvas/Tools/Previous");
        Assert.Equal(20, Priority("Coral1"));
        Do("click Canvas/Tools/Back");
        Assert.Equal(20, Priority("Overview"));
        Assert.False(Active("Canvas/Tools"));
        Assert.False(Active("Canvas/Health"));
    }

    [Fact]
    public void Needle_ClickOnTheGarbageFixesTheCoral()
    {
        Boot();
        Coral coral = Round(1, Issue.Garbage);
        // Shown picks the one active child of Garbage, since only the chosen piece is shown; the
        // needle must click that piece.
        Do("click Coral1", "click Canvas/Tools/Needle", "click " + Shown("Coral1/Garbage"));
        Assert.False(coral.HasIssue());
        Assert.False(Active("Coral1/Garbage"));
        Assert.True(Active("Coral1/Healthy"));
    }

    [Fact]
    public void Sponge_OneStrokeErasesTheInkAndFixesTheCoral()
    {
        Boot();
        Coral coral = Round(1, Issue.Ink);
        // One press sweeps from -0.3 to 0.3 across the ink; the rule tests show that a press
        // without such a sweep erases nothing.
        Do("click Coral1", "click Canvas/Tools/Sponge", "down Coral1/Ink -0.3 0", "move Coral1/Ink 0.3 0");
        Assert.False(coral.HasIssue());
        Assert.False(Active("Coral1/Ink"));
        Do("up");
        Assert.Equal("CursorBase", Sprite("Canvas/Cursor"));
    }

    [Fact]
    public void Broken_SnappedPieceIsSealedWithSeaweed()
    {
        Boot();
        Coral coral = Round(1, Issue.Broken);
        string branch = Shown("Coral1/Broken");
        // Dropping the piece 0.2, 0.2 off its target still snaps it exactly onto the target, while
        // the rule tests send it home from 0.5, 0.5.
        Do("click Coral1", "down " + branch + "/Piece", "move " + branch + "/Target 0.2 0.2", "up");
        Assert.True(Get<BrokenPiece>(branch + "/Piece").IsSnapped());
        Assert.Equal(Obj(branch + "/Target").transform.position, Obj(branch + "/Piece").transform.position);
        // Seaweed seals only a snapped piece, clearing the issue and playing the seal sound.
        Do("click Canvas/Tools/Seaweed", "click " + branch + "/Piece");
        Assert.False(coral.HasIssue());
        Assert.Contains("sound: one-shot event:/SFX/Seal", Output.ToString());
    }

    [Fact]
    public void Ice_QteHitsTheRequiredTimesFixTheCoral()
    {
        Boot();
        Coral coral = Round(1, Issue.Hot);
        Do("click Coral1", "click Canvas/Tools/Ice", "click Coral1/Hot");
        Assert.True(Active("Canvas/QTE"));
        // Each of the three presses waits until the hand is over the point; the issue stays until
        // the third, and then the QTE closes with the Ice button unlit.
        for (int i = 0; i < 3; i++)
        {
            Assert.True(coral.HasIssue());
            UntilHandOverPoint();
            Do("key Space");
        }
        Assert.False(Active("Canvas/QTE"));
        Assert.False(coral.HasIssue());
        Assert.Equal("Ice", Sprite("Canvas/Tools/Ice"));
    }

    [Fact]
    public void Fish_SteeredFishReachesTheAlgae()
    {
        Boot();
        Coral coral = Round(1, Issue.Fish);
        Do("click Coral1", "click Canvas/Tools/Fish", "click " + Shown("Coral1/Fish"));
        Vector3 start = Obj("Fish(Clone)").transform.position;
        Do("wait 0.45");
        Vector3 falling = Obj("Fish(Clone)").transform.position;
        Assert.True(falling.x < start.x && falling.y < start.y);
        // Clicking the coral steers the falling fish upward; 0.5 s later it has removed itself and
        // the issue is fixed.
        Do("click Coral1");
        Assert.True(Obj("Fish(Clone)").transform.position.y > falling.y);
        Do("wait 0.5");
        Assert.False(coral.HasIssue());
        Assert.DoesNotContain(Host.Roots, r => r.name == "Fish(Clone)");
        Assert.Equal("Fish", Sprite("Canvas/Tools/Fish"));
    }

    [Fact]
    public void ToolFeedback_CursorTakesEachToolAndOneButtonIsLit()
    {
        Boot();
        Round();
        // Pressing a coral with no tool shows the pressed cursor, but once a tool is picked the
        // cursor keeps that tool's sprite even while pressed.
        Do("down Coral1");
        Assert.Equal("CursorPressed", Sprite("Canvas/Cursor"));
        Do("up");
        Assert.Equal("CursorBase", Sprite("Canvas/Cursor"));
        foreach (string tool in new[] { "Needle", "Seaweed", "Ice", "Fish", "Sponge" })
        {
            Do("click Canvas/Tools/" + tool);
            Assert.Equal("Cursor" + tool, Sprite("Canvas/Cursor"));
            Assert.Equal(tool + "Lit", Sprite("Canvas/Tools/" + tool));
        }
        Do("down Coral1");
        Assert.Equal("CursorSponge", Sprite("Canvas/Cursor"));
        // After five picks only Sponge stays lit: each other button is back to its plain sprite
        // name.
        string[] others = { "Needle", "Seaweed", "Ice", "Fish" };
        Assert.Equal(others, others.Select(t => Sprite("Canvas/Tools/" + t)));
    }

    [Fact]
    public void Score_CountsUpGradesAndShowsEachCoral()
    {
        Boot();
        // A 3 s round with an instant drain kills Coral1 at once; the panel opens about 6 s in (3
        // s round, 2 s End camera, 1 s panel), so 6.3 s catches the score still counting.
        Get<RoundManager>("Game").roundLength = 3f;
        Coral(1).drainPerSecond = 1000f;
        Round(1);
        Do("wait 6.3");
        Assert.True(Active("Canvas/RoundEnd"));
        Assert.InRange(int.Parse(Text("Canvas/RoundEnd/Score")), 1, 199);
        float rankScale = Obj("Canvas/RoundEnd/Rank/RankF(Clone)").transform.localScale.x;
        Assert.True(rankScale > 0.85f && rankScale < 1.55f && rankScale != 1f);
        Assert.Contains("sound: one-shot event:/SFX/GradeF", Output.ToString());
        Do("wait 1.5");
        // The score settles at 200 with one dead coral and two alive, where the rule tests give
        // 300 for three alive and no fixes.
        Assert.Equal("200", Text("Canvas/RoundEnd/Score"));
        Assert.Equal("0", Text("Canvas/RoundEnd/Fixes"));
        Assert.Equal(new[] { "StatusDead", "StatusAlive", "StatusAlive" }, new[] { 1, 2, 3 }.Select(i => Sprite("Canvas/RoundEnd/Status" + i)));
    }

    [Fact]
    public void Leaderboard_NameIsKeptEntriesAreRankedAndKeptAcrossRuns()
    {
        Boot();
        string folder = Application.persistentDataPath;
        // Ann's 250 is below the 300 that a fixless round with every coral alive scores, so Bob
        // places first; adding Ann also makes her the last name, which prefills the input.
        LeaderboardManager.Instance.AddEntry("Ann", 250, "F");
        PlayToLeaderboard("Bob");
        Assert.True(Active("Canvas/Leaderboard"));
        Assert.False(Active("Canvas/Leaderboard/Empty"));
        Assert.Equal("Bob", Text("Canvas/Leaderboard/Content/Row(Clone)/Name"));
        Assert.Equal("1st", Text("Canvas/Leaderboard/Content/Row(Clone)/Place"));
        Assert.NotEqual(Color.white, Get<TMPro.TMP_Text>("Canvas/Leaderboard/Content/Row(Clone)/Name").color);
        Do("click Canvas/Leaderboard/MainMenu", "wait 1.6");
        Assert.True(Active("Canvas/MainMenu"));
        Assert.False(Active("Canvas/Leaderboard"));

        // Booting again on the same folder reloads the saved board; submitting the prefilled Bob
        // with an equal score places the new entry after the earlier Bob.
        Boot(dataFolder: folder);
        Assert.Equal(new[] { "Bob", "Ann" }, LeaderboardManager.Instance.Entries.Select(e => e.PlayerName));
        PlayToLeaderboard(null);
        Assert.Equal(new[] { "Bob", "Bob", "Ann" }, LeaderboardManager.Instance.Entries.Select(e => e.PlayerName));
        Do("click Canvas/Leaderboard/PlayAgain");
        Assert.False(Active("Canvas/Leaderboard"));
        Do("wait 1.6");
        Assert.Equal("3", Text("Canvas/Countdown/Text"));
    }

    /// <summary>A short round with every coral well, then Continue, the name (kept when null) and Submit.</summary>
    static void PlayToLeaderboard(string name)
    {
        // A 2 s round, the 2 s End camera and the 1 s panel leave 0.5 s of count-up before
        // Continue.
        Get<RoundManager>("Game").roundLength = 2f;
        Round();
        Do("wait 5.5", "click Canvas/RoundEnd/Continue");
        Assert.True(Active("Canvas/NameInput"));
        // The field holds the last submitted name (Ann on the first run, Bob on the second), and
        // null submits it unchanged.
        Assert.Equal(name == "Bob" ? "Ann" : "Bob", Get<TMPro.TMP_InputField>("Canvas/NameInput/Name").text);
        if (name != null) Do("type Canvas/NameInput/Name " + name);
        Do("click Canvas/NameInput/Submit");
    }

    [Fact]
    public void Effects_DanceSpinnerHoverClicksAndPoof()
    {
        Boot("Intro");
        Do("wait 1");
        Assert.NotEqual(0f, Obj("Spinner").transform.localEulerAngles.z);
        Do("wait 2.5", "hover Canvas/MainMenu/Start");
        Assert.Equal("StartHover", Sprite("Canvas/MainMenu/Start"));
        Do("hover Canvas/MainMenu/Quit");
        Assert.Equal("Start", Sprite("Canvas/MainMenu/Start"));

        Get<RoundManager>("Game").roundLength = 4f;
        Round(1, Issue.Garbage);
        Assert.False(Get<ParticleSystem>("Coral1/Healthy/Poof").isPlaying);
        Do("click Coral1", "click Canvas/Tools/Needle", "click " + Shown("Coral1/Garbage"));
        Assert.True(Get<ParticleSystem>("Coral1/Healthy/Poof").isPlaying);
        // Splitting on the click sound and subtracting one counts its plays: four, one for each
        // click on Start, Coral1, Needle and the garbage, so hovering adds none.
        Assert.Equal(4, Output.ToString().Split("sound: one-shot event:/UI/Click").Length - 1);

        // After the 4 s round ends, Coral1's Alive pose keeps changing over 0.2 s.
        Do("wait 4");
        Vector3 pose = Obj("Coral1/Alive").transform.localPosition;
        Do("wait 0.2");
        Assert.NotEqual(pose, Obj("Coral1/Alive").transform.localPosition);
    }

    [Fact]
    public void CoralRepair_SealsASnappedPieceOrCoolsOnce()
    {
        Boot();
        Round(1, Issue.Broken);
        string branch = Shown("Coral1/Broken");
        // Repair sets only the two state objects, so the broken piece is assigned here.
        CoralRepair seal = Repair(branch);
        seal.brokenPiece = Get<BrokenPiece>(branch + "/Piece");
        Do("wait 0.1");
        seal.TrySeal();
        Assert.True(Active(branch + "/Unhealthy"));
        // A drop exactly on the target snaps the piece, so TrySeal now swaps Unhealthy for Healed,
        // and within 0.1 s the Piece child is gone.
        Do("click Coral1", "down " + branch + "/Piece", "move " + branch + "/Target", "up");
        seal.TrySeal();
        Assert.False(Active(branch + "/Unhealthy"));
        Assert.True(Active(branch + "/Healed"));
        Do("wait 0.1");
        Assert.Null(Obj(branch).transform.Find("Piece"));

        CoralRepair cool = Repair("Coral2");
        Do("wait 0.1");
        cool.Cool();
        Assert.True(Active("Coral2/Healed"));
        Obj("Coral2/Healed").SetActive(false);
        // With Healed hidden by hand, a second Cool leaves it hidden, so cooling acts only once.
        cool.Cool();
        Assert.False(Active("Coral2/Healed"));
    }

    /// <summary>
    /// Adds a CoralRepair to any object and gives it new empty Unhealthy and Healed children;
    /// SetParent with false keeps their default local transforms.
    /// </summary>
    static CoralRepair Repair(string path)
    {
        CoralRepair repair = Obj(path).AddComponent<CoralRepair>();
        foreach (string state in new[] { "Unhealthy", "Healed" })
            new GameObject(state).transform.SetParent(Obj(path).transform, false);
        repair.unhealthyState = Obj(path + "/Unhealthy");
        repair.healedState = Obj(path + "/Healed");
        return repair;
    }
}
