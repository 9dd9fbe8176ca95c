/*
 * Checks the rules that the jobs rest on with the same Play helpers: score and grade from a count
 * of fixes, health drain and regrowth, focus skipping dead corals, and the ways a tool use fails
 * and leaves the coral's issue in place.
 */
using UnityEngine;
using Xunit;
using static Play;
using Issue = IssueController.IssueType;

/// <summary>The rules that the jobs rest on, where a fault would hide.</summary>
public class RuleTests
{
    /// <summary>
    /// No round is played, so no fix gives 300 and 25 fixes give 600; the grade turns from D to C
    /// between 340 and 380, and from A to S between 520 and 564.
    /// </summary>
    [Theory]
    [InlineData(0, 300, "D")]
    [InlineData(2, 340, "D")]
    [InlineData(4, 380, "C")]
    [InlineData(7, 435, "B")]
    [InlineData(11, 495, "A")]
    [InlineData(13, 520, "A")]
    [InlineData(17, 564, "S")]
    [InlineData(25, 600, "S")]
    public void ScoreIsHealthTimesTheFixBandAndGradedAgainstTheBest(int fixes, int score, string grade)
    {
        Boot();
        ScoreManager scoring = Get<ScoreManager>("Game");
        for (int i = 0; i < fixes; i++) scoring.RegisterFix();
        scoring.CalculateAndShow();
        Assert.Equal(score, scoring.GetFinalScore());
        Assert.Equal(grade, scoring.GetFinalGrade());
    }

    [Fact]
    public void HealthRegrowsToTheCapAndADeadCoralStaysDead()
    {
        Boot();
        Coral coral = Coral(1);
        coral.nextIssueMin = coral.nextIssueMax = 3f;
        Round(1, Issue.Garbage);
        // At about 5 health a second, 4 s leaves near 80; one second after the fix it is near 90,
        // and 1.5 s more would pass 100 but stops at the cap.
        Do("wait 4");
        Assert.InRange(coral.GetHealth(), 79f, 81f);
        Do("click Coral1", "click Canvas/Tools/Needle", "click " + Shown("Coral1/Garbage"), "wait 1");
        Assert.InRange(coral.GetHealth(), 89f, 91f);
        Do("wait 1.5");
        Assert.Equal(100f, coral.GetHealth());
        Do("wait 1");
        // The next issue comes 3 s after the fix, within the 3.5 s waited since.
        Assert.True(coral.HasIssue());
        coral.drainPerSecond = 1000f;
        Do("wait 1");
        Assert.True(coral.IsDead());
        // Even with no delay before a next issue, a dead coral gets none in 3 s and stays at 0
        // health.
        coral.nextIssueMin = coral.nextIssueMax = 0f;
        Do("wait 3");
        Assert.Equal(0f, coral.GetHealth());
        Assert.False(coral.HasIssue());
        Assert.False(Active("Coral1/Healthy"));
    }

    [Fact]
    public void NextAndPreviousStepOverDeadCorals()
    {
        Boot();
        Coral(2).drainPerSecond = 1000f;
        Round(2);
        // A dead coral cannot be focused, and Next and Previous pass over it, wrapping from Coral3
        // to Coral1 and back.
        Do("click Coral2");
        Assert.False(Active("Canvas/Tools"));
        Do("click Coral1", "click Canvas/Tools/Next");
        Assert.Equal(20, Get<Unity.Cinemachine.CinemachineCamera>("Cameras/Coral3").Priority);
        Do("click Canvas/Tools/Next");
        Assert.Equal(20, Get<Unity.Cinemachine.CinemachineCamera>("Cameras/Coral1").Priority);
        Do("click Canvas/Tools/Previous");
        Assert.Equal(20, Get<Unity.Cinemachine.CinemachineCamera>("Cameras/Coral3").Priority);
        Assert.Equal(Coral(3), GameManager.Instance.GetFocusedCoral());
    }

    [Fact]
    public void AStrokeBelowTheEraseThresholdLeavesTheInkAndUsesUpTheSponge()
    {
        Boot();
        Coral coral = Round(1, Issue.Ink);
        // A press with no movement stays below the erase threshold yet uses up the sponge, so the
        // later sweep, with no tool picked, leaves the ink.
        Do("click Coral1", "click Canvas/Tools/Sponge", "down Coral1/Ink 0.45 0.45", "up");
        Assert.True(coral.HasIssue());
        Assert.Equal("Sponge", Sprite("Canvas/Tools/Sponge"));
        Assert.Equal("CursorBase", Sprite("Canvas/Cursor"));
        Do("down Coral1/Ink", "move Coral1/Ink -0.3 0", "up");
        Assert.True(coral.HasIssue());
        Assert.True(Active("Coral1/Ink"));
    }

    [Fact]
    public void AQteMissClosesItUnfixed()
    {
        Boot();
        Coral coral = Round(1, Issue.Hot);
        Do("click Coral1", "click Canvas/Tools/Ice", "click Coral1/Hot");
        // Waits for the hand to reach the point and then to leave it, so the press lands just past
        // the hit window.
        UntilHandOverPoint();
        while (Get<QTEHand>("Canvas/QTE/Hand").IsOverHitPoint()) Game.Step();
        Do("key Space");
        Assert.False(Active("Canvas/QTE"));
        Assert.True(coral.HasIssue());
        Assert.Equal("Ice", Sprite("Canvas/Tools/Ice"));
    }

    [Fact]
    public void AFishSteeredDownIsLostAndFixesNothing()
    {
        Boot();
        Coral coral = Round(1, Issue.Fish);
        Do("click Coral1", "click Canvas/Tools/Fish", "click " + Shown("Coral1/Fish"), "key DownArrow", "wait 1");
        Assert.DoesNotContain(Host.Roots, r => r.name == "Fish(Clone)");
        Assert.True(coral.HasIssue());
        Assert.Equal("Fish", Sprite("Canvas/Tools/Fish"));
    }

    [Fact]
    public void APieceDroppedOutsideTheSnapDistanceReturnsAndCannotBeSealed()
    {
        Boot();
        Coral coral = Round(1, Issue.Broken);
        string piece = Shown("Coral1/Broken") + "/Piece";
        Vector3 home = Obj(piece).transform.position;
        Do("click Coral1", "down " + piece, "move " + piece + " 0.5 0.5", "up");
        Assert.Equal(home, Obj(piece).transform.position);
        Assert.False(Get<BrokenPiece>(piece).IsSnapped());
        Do("click Canvas/Tools/Seaweed", "click " + piece);
        Assert.True(coral.HasIssue());
    }

    [Fact]
    public void TimeRunningOutDuringAQteStopsItAndUnlightsTheIceButton()
    {
        Boot();
        Get<RoundManager>("Game").roundLength = 3f;
        Coral coral = Round(1, Issue.Hot);
        // The 3 s run out while the QTE is open: it closes, the Ice button is unlit, the hand
        // stops turning and later presses fix nothing.
        Do("click Coral1", "click Canvas/Tools/Ice", "click Coral1/Hot", "wait 3");
        Assert.False(Active("Canvas/QTE"));
        Assert.Equal("Ice", Sprite("Canvas/Tools/Ice"));
        float angle = Obj("Canvas/QTE/Hand").transform.localEulerAngles.z;
        Do("wait 0.5");
        Assert.Equal(angle, Obj("Canvas/QTE/Hand").transform.localEulerAngles.z);
        for (int i = 0; i < 3; i++) Do("key Space", "wait 0.3");
        Assert.True(coral.HasIssue());
    }
}
