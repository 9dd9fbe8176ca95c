/*
 * Turns each line of standard input into simulated input and frames. Pointer commands move the
 * mouse onto an object found by path, then press or release it and step frames through Host.Frame.
 * The hover and type commands act on components directly and step no frame. A command that throws
 * prints its message, and the loop goes on to the next line. The hovered field carries the
 * pointer-enter target from one hover to the next, and Boot clears it along with the host's
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: registers the two scenes, loads the first, then plays commands, one a line, at 60
/// frames a second of game time. Objects are named by their path from the top of the scene.
/// </summary>
public static class Game
{
    public const float FrameTime = 1f / 60f;

    static GameObject hovered;

    public static void Main()
    {
        Boot("Intro");
        string line;
        // hasQuit is tested before each read, so a Quit during a command ends the loop without
        // waiting for more input.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Boot(string scene)
    {
        Host.Reset();
        hovered = null;
        SceneManager.AddScene("Intro", Scenes.Intro);
        SceneManager.AddScene("Cysavik_Testing", Scenes.Reef);
        SceneManager.LoadScene(scene);
        // Host.Frame ends by calling SceneManager.LoadPending, so any load still pending is done
        // before the first command.
        Step();
    }

    public static void Run(string line)
    {
        // Text after # is dropped and runs of spaces collapse. For example, "wait 0.5  # pause"
        // gives the words wait and 0.5, and a blank or comment-only line does nothing.
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait":
                // Seconds become whole frames: 0.5 / (1/60) is 30 frames, and 0.01 rounds to 1.
                // The loop stops early once the game quits.
                for (int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / FrameTime); frames > 0 && !Application.hasQuit; frames--)
                    Step();
                break;
            case "click":
                Point(w);
                // The press gets a frame of its own, so code that polls the mouse sees it held.
                // onClick is then invoked by hand, only for an enabled button on an active object,
                // and the release and click share the next frame.
                Input.PressMouse();
                Step();
                Input.ReleaseMouse();
                Button button = Find(w[1]).GetComponent<Button>();
                if (button != null && button.enabled && button.gameObject.activeInHierarchy) button.onClick.Invoke();
                Step();
                break;
            case "down":
                Point(w);
                Input.PressMouse();
                Step();
                break;
            case "move":
                Point(w);
                Step();
                break;
            case "up":
                Input.ReleaseMouse();
                Step();
                break;
            case "hover":
                Point(w);
                // The old target gets pointer-exit before the new one gets pointer-enter, with no
                // frame stepped in between.
                if (hovered != null) hovered.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
                hovered = Find(w[1]);
                hovered.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(w[1]));
                Step();
                break;
            case "type":
                // The remaining words are joined with single spaces, so repeated spaces and
                // anything after # are lost.
                Find(w[1]).GetComponent<TMP_InputField>().text = string.Join(" ", w.Skip(2));
                break;
            case "show":
                foreach (GameObject root in w.Length > 1 ? new[] { Find(w[1]) } : Host.Roots)
                    Show(root, w.Length > 1 ? w[1] : root.name);
                break;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
    }

    public static void Step() => Host.Frame(FrameTime);

    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        GameObject root = Host.Roots.FirstOrDefault(r => r.name == parts[0]);
        // A path with no slash names the root itself; otherwise Transform.Find resolves the rest
        // below that root. A miss either way throws.
        Transform found = root == null || parts.Length == 1 ? root?.transform : root.transform.Find(parts[1]);
        if (found == null) throw new ArgumentException("no object " + path);
        return found.gameObject;
    }

    /// <summary>Moves the mouse onto the object, plus an offset in world units: pixels on the canvas.</summary>
    static void Point(string[] w)
    {
        Transform t = Find(w[1]).transform;
        // The offset applies only when both x and y are given; a lone x is ignored.
        Vector3 at = t.position + (w.Length > 3 ? new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture), 0) : Vector3.zero);
        // UI objects already hold canvas pixel positions, so they go straight to the mouse; world
        // objects are projected through Camera.main.
        Input.MoveMouse(t is RectTransform ? at : Camera.main.WorldToScreenPoint(at));
    }

    static void Show(GameObject go, string path)
    {
        // An inactive object hides its whole subtree, since its children are never visited.
        if (!go.activeInHierarchy) return;
        Console.WriteLine(path + Describe(go));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Transform child = go.transform.GetChild(i);
            Show(child.gameObject, path + "/" + child.name);
        }
    }

    static string Describe(GameObject go)
    {
        var parts = new List<string>();
        TMP_Text text = go.GetComponent<TMP_Text>();
        if (text != null) parts.Add("text \"" + text.text + "\" " + text.color);
        TMP_InputField field = go.GetComponent<TMP_InputField>();
        if (field != null) parts.Add("input \"" + field.text + "\"");
        Sprite sprite = go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>()?.sprite;
        if (sprite != null) parts.Add("sprite " + sprite.name);
        Transform t = go.transform;
        if (t.position != Vector3.zero) parts.Add("at " + t.position);
        if (t.localScale != Vector3.one) parts.Add("scale " + t.localScale);
        if (t.localEulerAngles.z != 0f) parts.Add("rotation " + t.localEulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture));
        CinemachineCamera cam = go.GetComponent<CinemachineCamera>();
        if (cam != null) parts.Add("priority " + cam.Priority);
        ParticleSystem particles = go.GetComponent<ParticleSystem>();
        if (particles != null && particles.isPlaying) parts.Add("particles playing");
        // With nothing to report the line is the bare path.
        return parts.Count == 0 ? "" : ": " + string.Join(", ", parts);
    }
}
