// Stand-in for the Unity player: loads the scenes, runs frames and reads commands (call, click, swipe, wait, screen, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// All state is kept in static fields, and Start resets the Host and the ad count so that a new run
/// begins from the Menu scene.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every frame advances time by 1/60 s. For example, "wait 0.5" rounds 0.5 / FrameTime to 30
    /// frames.
    /// </summary>
    private const float FrameTime = 1f / 60f;
    /// <summary>
    /// Set by OnSceneLoaded during a frame, and cleared by Settle just before it runs that frame.
    /// </summary>
    private static bool _sceneLoaded;
    /// <summary>
    /// How many entries of Advertisement.shown the screen command has already printed. Start sets
    /// it to the current count, so ads shown earlier are never reported.
    /// </summary>
    private static int _adsReported;

    public static void Main(string[] args)
    {
        // The first argument, if given, is the data folder; otherwise a "FreeKickPlayer" folder
        // under the local application data is used.
        Start(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FreeKickPlayer"));
        string line;
        // Reading stops at the end of input or at a line reading "quit" after trimming; commands
        // with empty output print nothing.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var output = Execute(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
    }

    /// <summary>
    /// Starts afresh: registers the scenes, sets the data folder, loads Menu and runs it up to its first Update.
    /// </summary>
    public static void Start(string dataFolder)
    {
        Host.Reset();
        Host.RegisterScene("Menu", MenuScene.Build);
        Host.RegisterScene("Game", GameScene.Build);
        Host.DataPath = dataFolder;
        // Removing the handler before adding it keeps exactly one subscription when Start runs
        // more than once.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        _adsReported = Advertisement.shown.Count;
        SceneManager.LoadScene("Menu");
        Settle();
    }

    public static string Execute(string line)
    {
        // A double-quoted run becomes one word without its quotes, so a b c in quotes after
        // "click" yields the single name with spaces.
        var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
        if (words.Count == 0)
        {
            return "";
        }
        // A missing word or a number that does not parse throws here and comes back as "error: "
        // followed by the message.
        try
        {
            switch (words[0])
            {
                case "call":
                    return Call(words[1], words.Skip(2).ToList());
                case "click":
                    return Click(words[1]);
                case "swipe":
                    // The format is "swipe x1 y1 x2 y2 [seconds]", parsed with the invariant
                    // culture so decimals use a dot. Without a fifth number the swipe lasts 0.2 s.
                    var n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                    return Swipe(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), n.Length > 4 ? n[4] : 0.2f);
                case "wait":
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "";
                case "screen":
                    return Screen();
                // Main leaves its loop before passing "quit" on, so this case only matters when
                // Execute is called directly.
                case "quit":
                    return "";
                default:
                    return "unknown command: " + words[0];
            }
        }
        catch (Exception e)
        {
            return "error: " + e.Message;
        }
    }

    private static void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
    {
        _sceneLoaded = true;
    }

    /// <summary>
    /// Runs a frame, and one more after a scene load so that the new scene's Starts have run.
    /// </summary>
    private static void Settle()
    {
        // Because the flag is cleared first, only a scene load during this frame triggers the
        // extra frame.
        _sceneLoaded = false;
        Host.RunFrame(FrameTime);
        if (_sceneLoaded)
        {
            Host.RunFrame(FrameTime);
        }
    }

    private static void Wait(float seconds)
    {
        // Zero or negative times run no frames at all.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
        {
            Host.RunFrame(FrameTime);
        }
    }

    #region CALL AND CLICK

    private static string Call(string target, List<string> args)
    {
        // The last dot splits the target, so "A.B.Method" gives type "A.B" and method "Method".
        // With no dot, Substring throws and Execute reports the error.
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        // The game assembly is searched before the engine assembly, and the first type matching
        // either the short or the full name is used.
        var type = new[] { Assembly.Load("Assembly-CSharp"), typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
        if (type == null)
        {
            return "no type " + typeName;
        }
        // Takes the first public method whose parameter list accepts the number of arguments
        // given: at least its required parameters and at most all of them.
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == methodName && args.Count <= m.GetParameters().Length
                && args.Count >= m.GetParameters().Count(p => !p.IsOptional));
        if (method == null)
        {
            return "no method " + methodName + " with " + args.Count + " arguments in " + typeName;
        }
        object instance = null;
        if (!method.IsStatic)
        {
            // Instance methods run on the first live object of the type, with inactive objects
            // searched only when no active one is found; static methods get null.
            instance = UnityEngine.Object.FindObjectOfType(type) ?? FindInactive(type);
            if (instance == null)
            {
                return "no live " + typeName;
            }
        }
        var parameters = method.GetParameters();
        // Trailing parameters that were not supplied receive their declared default values.
        var values = parameters.Select((p, i) => i < args.Count ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        object result;
        try
        {
            result = method.Invoke(instance, values);
        }
        catch (TargetInvocationException e)
        {
            // The inner exception is printed in full, stack trace included, unlike Execute's
            // message-only error.
            return "error: " + e.InnerException;
        }
        // One settled frame runs, so a scene load or a Start triggered by the call has taken
        // effect before the result is shown.
        Settle();
        return method.ReturnType == typeof(void) ? "" : Show(result);
    }

    private static UnityEngine.Object FindInactive(Type type)
    {
        return UnityEngine.Object.Find(type, true).FirstOrDefault();
    }

    private static object Parse(string text, Type type)
    {
        if (type.IsEnum)
        {
            // Enum names are matched case-insensitively, so "cup" parses as GameMode.Cup.
            return Enum.Parse(type, text, true);
        }
        // Other types go through Convert.ChangeType with the invariant culture, so "1.5" becomes a
        // float 1.5.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private static string Show(object value)
    {
        // A destroyed Unity object compares equal to null through Unity's overloaded ==, so it
        // also prints "null".
        if (value == null || value is UnityEngine.Object o && o == null)
        {
            return "null";
        }
        // Collections print bracketed and comma-separated, with each item shown recursively; a
        // string is left out because it is an IEnumerable of chars.
        if (value is IEnumerable items && !(value is string))
        {
            return "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private static string Click(string name)
    {
        // FindObjectsOfType returns only active objects, so a button on a hidden screen counts as
        // not found.
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.enabled);
        if (button == null)
        {
            return "no active button " + name;
        }
        if (!button.interactable)
        {
            return "button " + name + " is not interactable";
        }
        // onClick.Invoke calls the listeners directly, then one settled frame follows.
        button.onClick.Invoke();
        Settle();
        return "";
    }

    #endregion

    #region SWIPE

    /// <summary>
    /// One finger from a to b: Began at a, Moved over the frames of the given time, Ended at b.
    /// </summary>
    private static string Swipe(Vector2 a, Vector2 b, float seconds)
    {
        // At least one step is always made; 0.2 s rounds to 12 steps.
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
        var last = a;
        Touch(a, Vector2.zero, TouchPhase.Began);
        for (int i = 1; i <= frames; i++)
        {
            // The point at fraction i/frames, so the last step lands exactly on b. For (540, 960)
            // to (540, 1560) over 12 steps, each delta is (0, 50).
            var p = Vector2.Lerp(a, b, (float)i / frames);
            Touch(p, p - last, TouchPhase.Moved);
            last = p;
        }
        // The line drawn so far, as it stands before the release clears it.
        var lines = Lines();
        Touch(b, Vector2.zero, TouchPhase.Ended);
        return lines.TrimEnd();
    }

    private static void Touch(Vector2 position, Vector2 delta, TouchPhase phase)
    {
        // Each touch phase gets its own frame, so a 12-step swipe takes 14 frames: Began, 12
        // Moved, and Ended.
        Host.Touches(new Touch { fingerId = 0, position = position, deltaPosition = delta, deltaTime = FrameTime, tapCount = 1, phase = phase });
        Host.RunFrame(FrameTime);
    }

    #endregion

    #region SCREEN

    /// <summary>
    /// The scene, its shown screens, active Texts and Images with a sprite, and what plays (sound, lines, ads since the last look).
    /// </summary>
    private static string Screen()
    {
        var s = new StringBuilder();
        s.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        // FindObjectsOfType skips inactive objects, so only the screens currently shown are
        // listed. Names are matched without regard to case.
        foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name.EndsWith("Screen", StringComparison.OrdinalIgnoreCase)))
        {
            s.AppendLine("screen: " + PathOf(go.transform));
        }
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
        {
            s.AppendLine(PathOf(text.transform) + ": " + text.text);
        }
        // Only images that would draw something are listed: enabled, with a sprite, and not fully
        // transparent.
        foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.sprite != null && i.color.a > 0))
        {
            s.AppendLine(PathOf(image.transform) + " [" + image.sprite.name + "]");
        }
        foreach (var source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying))
        {
            s.AppendLine("sound: " + PathOf(source.transform) + " [" + source.clip.name + "]");
        }
        // Besides looping or playing sources, each one-shot clip recorded on a source is listed,
        // once per entry.
        foreach (var shot in UnityEngine.Object.FindObjectsOfType<AudioSource>().SelectMany(a => a.oneShots.Select(o => (a, o.clip))))
        {
            s.AppendLine("sound: " + PathOf(shot.a.transform) + " [" + shot.clip.name + "]");
        }
        s.Append(Lines());
        // Only ads added since the last look are printed; the count is then moved up to the
        // current total.
        foreach (var ad in Advertisement.shown.Skip(_adsReported))
        {
            s.AppendLine("ad: " + ad);
        }
        _adsReported = Advertisement.shown.Count;
        return s.ToString().TrimEnd();
    }

    private static string Lines()
    {
        var s = new StringBuilder();
        foreach (var line in UnityEngine.Object.FindObjectsOfType<LineRenderer>().Where(l => l.enabled && l.positionCount > 0))
        {
            // Each point uses Vector3's own string format.
            var points = Enumerable.Range(0, line.positionCount).Select(i => line.GetPosition(i).ToString());
            s.AppendLine("line: " + PathOf(line.transform) + " " + string.Join(" ", points) + " colours " + line.startColor + " " + line.endColor);
        }
        return s.ToString();
    }

    private static string PathOf(Transform t)
    {
        // The full path from the root down, for example "UIController/_wonScreen/_wonTeamName".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    #endregion
}
