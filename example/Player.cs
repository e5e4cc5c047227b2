// The host's part: starts the game, runs frames, and turns typed commands into clicks, taps and keys.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>A fresh engine with the scenes registered, and TitleScreen loaded and started.</summary>
    public static void Start()
    {
        Host.Reset();
        Host.timeStep = 0.02f;
        Scenes.Register();
        SceneManager.LoadScene("TitleScreen");
        Host.Frame();
        Host.Frame();
    }

    /// <summary>One command: press OBJECT METHOD, click OBJECT, hold KEY SECONDS, wait SECONDS, show, quit.</summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "press" when words.Length > 2: Press(string.Join(" ", words.Skip(1).SkipLast(1)), words.Last()); break;
            case "click": Click(rest); break;
            case "hold" when words.Length == 3: Hold(Enum.Parse<KeyCode>(words[1]), Seconds(words[2])); break;
            case "wait" when words.Length == 2: Wait(Seconds(words[1])); break;
            case "show": Host.Frame(); Show(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("Commands: press OBJECT METHOD, click OBJECT, hold KEY SECONDS, wait SECONDS, show, quit"); break;
        }
    }

    static float Seconds(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The newest active object so named.</summary>
    public static GameObject Find(string name) => Host.Objects().LastOrDefault(o => o.activeInHierarchy && o.name == name);

    /// <summary>A UI button: calls the public method, without arguments, on a component of the active object so named.</summary>
    public static void Press(string name, string method)
    {
        var target = Host.Objects().Where(o => o.activeInHierarchy && o.name == name)
            .SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Select(c => (component: c, method: c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)))
            .FirstOrDefault(t => t.method != null);
        if (target.method == null) Console.WriteLine($"No active {name} with {method}");
        else
        {
            try { target.method.Invoke(target.component, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
        Host.Frame();
    }

    /// <summary>A click or tap at the position of the active object so named, for one frame.</summary>
    public static void Click(string name)
    {
        GameObject target = Find(name);
        if (target == null) Console.WriteLine($"No active {name}");
        else Host.Click(target.transform.position);
        Host.Frame();
    }

    public static void Hold(KeyCode key, float seconds)
    {
        Host.SetKey(key, true);
        Wait(seconds);
        Host.SetKey(key, false);
    }

    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); frame++) Host.Frame();
    }

    /// <summary>The active objects, with their text, sprite, fill and colour, and what each audio source plays.</summary>
    public static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
        foreach (var root in Host.Objects().Where(o => o.transform.parent == null)) Show(root, 1);
    }

    static void Show(GameObject go, int depth)
    {
        if (!go.activeSelf) return;
        string line = new string(' ', depth * 2) + go.name;
        if (go.GetComponent<Text>() is Text text) line += $"  text=\"{text.text}\"" + Tint(text.color);
        if (go.GetComponent<Image>() is Image image)
            line += $"  sprite={image.sprite?.name}" + (image.fillAmount < 1 ? $"  fill={image.fillAmount:0.00}" : "") + Tint(image.color);
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer renderer) line += $"  sprite={renderer.sprite?.name}" + Tint(renderer.color);
        if (go.GetComponent<AudioSource>() is AudioSource source && source.isPlaying) line += $"  plays={source.clip?.name}";
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
    }

    static string Tint(Color color) => color.r == 1 && color.g == 1 && color.b == 1 && color.a == 1 ? "" : "  color=" + color;
}
