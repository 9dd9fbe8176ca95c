using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Plays the example's scenes with its commands, each test on a fresh scene and data folder.</summary>
public static class Play
{
    public static StringWriter Output;

    public static void Boot(string scene = "Cysavik_Testing", string dataFolder = null)
    {
        Application.persistentDataPath = dataFolder ?? Directory.CreateTempSubdirectory("reef-").FullName;
        Output = new StringWriter();
        System.Console.SetOut(Output);
        Game.Boot(scene);
        Game.Step();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Game.Run(command);
    }

    public static GameObject Obj(string path) => Game.Find(path);
    public static T Get<T>(string path) => Game.Find(path).GetComponent<T>();
    public static bool Active(string path) => Game.Find(path).activeInHierarchy;
    public static string Text(string path) => Get<TMP_Text>(path).text;
    public static string Sprite(string path) => Get<Image>(path).sprite.name;
    public static Coral Coral(int n) => Get<Coral>("Coral" + n);

    /// <summary>The path of the one shown child of an issue object, such as the picked garbage piece.</summary>
    public static string Shown(string path)
    {
        Transform t = Obj(path).transform;
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) return path + "/" + t.GetChild(i).name;
        return null;
    }

    /// <summary>
    /// Starts a round from the menu in which only coral n falls ill, as soon as the round begins, and
    /// with that issue; 0 keeps every coral well.
    /// </summary>
    public static Coral Round(int n = 0, IssueController.IssueType issue = IssueController.IssueType.Garbage)
    {
        foreach (Coral c in Get<RoundManager>("Game").corals)
            c.firstIssueMin = c.firstIssueMax = c.name == "Coral" + n ? 0f : 1000f;
        Do("click Canvas/MainMenu/Start", "wait 5.6");
        if (n == 0) return null;
        Coral coral = Coral(n);
        while (coral.issueController.GetCurrentIssue() != issue) coral.issueController.ActivateRandomIssue();
        return coral;
    }

    /// <summary>Steps until the QTE hand is over the shown point.</summary>
    public static void UntilHandOverPoint()
    {
        QTEHand hand = Get<QTEHand>("Canvas/QTE/Hand");
        for (int i = 0; i < 400 && !hand.IsOverHitPoint(); i++) Game.Step();
    }
}
