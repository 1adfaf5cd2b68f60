/*
 * Wraps each test in a game host. The constructor records every Android call as "method(args)" in
 * Calls and answers it from Answers. The helpers start the app, send messages to the
 * AndroidManager object, run frames and tap buttons. Dispose closes the three UIs, destroys the
 * root objects and resets the singletons and the listener table, so the next test builds them
 * anew. Tests run one at a time because this state is static.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host around the game: the app's calls and answers, frames, taps.
public class Game : IDisposable
{
    protected readonly List<string> Calls = new List<string>();
    protected readonly Dictionary<string, string> Answers = new Dictionary<string, string>();

    public Game()
    {
        // Numbers are then formatted with '.' whatever the machine's locale, as texts such as
        // "≈12.34元" expect.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        AndroidJavaObject.CallHandler = (m, a) =>
        {
            Calls.Add(m + "(" + string.Join(",", a) + ")");
            // A method with no entry in Answers returns null to the game.
            return Answers.GetValueOrDefault(m);
        };
    }

    protected string Last => Calls[^1];
    protected static UICtrlLoading Loading => UI<UICtrlLoading>();
    protected static UICtrlGame G => UI<UICtrlGame>();
    protected static UICtrlGuide Guide => UI<UICtrlGuide>();

    /// <summary>
    /// A UI is found by an object named after its type, so this gives null once the UI is closed.
    /// </summary>
    static T UI<T>() where T : Component => GameObject.Find(typeof(T).Name)?.GetComponent<T>();

    protected static void Start() => new GameObject("AppFacade").AddComponent<AppFacade>();

    protected static void Send(string method, string payload = "") => GameObject.Find("AndroidManager").SendMessage(method, payload);

    protected static void Level() => LevelManager.Instance.EnterLevel(300, new List<int> { 100, 200, 300 });

    protected static void OpenGuide(ENGuideType t, float x, float y, bool left = false) => UIManager.Instance.OpenUI<UICtrlGuide>(new Vector3(x, y), t, left);

    protected static void CloseGuide() => EventDispatcher.Notify(GlobalEventsName.Events_CloseGuide);

    // As the event system: only a shown, interactable button takes a tap.
    protected static void Tap(Button b)
    {
        if (b.interactable && b.gameObject.activeInHierarchy)
        {
            b.onClick.Invoke();
        }
    }

    protected static void Wait(float seconds)
    {
        // Frames are 1/60 s and the count is rounded: 0.1 s gives 6 frames, 0.4 s gives 24, and
        // under 1/120 s gives none.
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
        {
            PlayerLoop.RunFrame(1 / 60f);
        }
    }

    // A head icon file: a PNG header of w x h.
    protected static string Png(int w, int h)
    {
        byte[] b = Encoding.Latin1.GetBytes("\x89PNG\r\n\x1a\n\0\0\0\rIHDR\0\0\0\0\0\0\0\0");
        // By the PNG standard, width and height are big-endian four-byte fields ending at bytes 19
        // and 23; only the low byte is set, so sizes over 255 wrap.
        b[19] = (byte)w;
        b[23] = (byte)h;
        string path = Path.Combine(Path.GetTempPath(), "head" + w + "x" + h + ".png");
        File.WriteAllBytes(path, b);
        return "file://" + path;
    }

    public void Dispose()
    {
        UIManager.Instance.CloseUI<UICtrlLoading>();
        UIManager.Instance.CloseUI<UICtrlGame>();
        UIManager.Instance.CloseUI<UICtrlGuide>();
        UnityEngine.Object.Destroy(GameObject.Find("AppFacade"));
        UnityEngine.Object.Destroy(GameObject.Find("AndroidManager"));
        Reset(typeof(User), "m_instance");
        Reset(typeof(LevelManager), "m_instance");
        Reset(typeof(UIManager), "m_instance");
        Reset(typeof(AndroidManager), "m_activity");
        // The listener table is replaced with an empty dictionary; the other fields are set to
        // null.
        Reset(typeof(EventDispatcher), "m_listeners", new Dictionary<string, Delegate>());
        AndroidJavaObject.CallHandler = null;
    }

    static void Reset(Type t, string field, object value = null)
    {
        // A name that is no non-public static field makes GetField return null, and the call
        // throws here.
        t.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }
}
