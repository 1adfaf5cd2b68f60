// The host's part: plays the Unity player and the Android app around the game, one command a line
// from standard input. Every call the game makes to the app is printed as "java: method(args)".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One simulated frame at 60 frames a second. The wait command turns seconds into a count of
    /// these, and the key command runs exactly one frame after the press.
    /// </summary>
    private const float FRAME_TIME = 1f / 60f;
    /// <summary>
    /// Canned return values for the calls the game makes to the app, keyed by Java method name and
    /// filled by the java command. A method with no entry returns null.
    /// </summary>
    private static readonly Dictionary<string, string> m_answers = new Dictionary<string, string>();

    public static void Main()
    {
        // Makes float.Parse in the commands read a dot as the decimal point, whatever the
        // machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // Stands in for every Call on the activity: it prints the call, then returns the text last
        // set with java for that method name.
        AndroidJavaObject.CallHandler = (method, args) =>
        {
            Console.WriteLine("java: {0}({1})", method, string.Join(", ", args));
            string answer;
            m_answers.TryGetValue(method, out answer);
            return answer;
        };
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped, so a command script may hold
            // notes.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // A bad command only prints an error, and the loop goes on. A wrapped exception is
                // reported by its inner message.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    private static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Splits at most three ways so the rest keeps its spaces. For example, send GameStatus
        // {"a": 1} gives method GameStatus and payload {"a": 1}.
        string[] head = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string rest = head.Length > 2 ? head[2] : "";
        switch (words[0])
        {
            case "java":
                // java getFlavorId 3 makes later getFlavorId calls answer 3. With no value, the
                // answer is the empty string.
                m_answers[words[1]] = rest;
                break;
            case "start":
                new GameObject("AppFacade").AddComponent<AppFacade>();
                break;
            case "send":
                // Reaches the bridge the way the app's UnitySendMessage does. The start command
                // must come first, because AppFacade's Awake creates the AndroidManager object.
                GameObject.Find("AndroidManager").SendMessage(words[1], rest);
                break;
            case "click":
                Click(words[1]);
                break;
            case "key":
                PlayerLoop.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                PlayerLoop.RunFrame(FRAME_TIME);
                break;
            case "wait":
                // Rounds to whole frames: wait 0.5 runs 30 frames, and wait 0.01 still runs one.
                // Zero or a negative time runs none.
                int frames = (int)Math.Round(float.Parse(words[1]) / FRAME_TIME);
                for (int i = 0; i < frames; i++)
                {
                    PlayerLoop.RunFrame(FRAME_TIME);
                }
                break;
            case "show":
                Show(FindUI(words[1]), "", words.Length > 2 ? words[2] : null, 0);
                break;
            case "level":
                // level 5 1 2 3 enters target 5 with the star list 1, 2, 3. Every word after the
                // target goes into the list.
                List<int> stars = words.Skip(2).Select(int.Parse).ToList();
                LevelManager.Instance.EnterLevel(int.Parse(words[1]), stars);
                break;
            case "destroy":
                LevelManager.Instance.DestroyBlocker(int.Parse(words[1]));
                break;
            case "blocker":
                if (words[1] == "coin")
                {
                    LevelManager.Instance.PlaceCoinBlocker(int.Parse(words[2]));
                }
                else
                {
                    LevelManager.Instance.PlaceRedPacketBlocker(int.Parse(words[2]));
                }
                break;
            // Must stay above the plain guide case, which would otherwise take guide close as a
            // guide type.
            case "guide" when words[1] == "close":
                // The board ends its guide.
                EventDispatcher.Notify(GlobalEventsName.Events_CloseGuide);
                break;
            case "quit":
                // The board leaves the game.
                ((UICtrlGame)FindUI("UICtrlGame")).OnQuitGame();
                break;
            case "guide":
                // Opens the guide as the board does for a tile or a red packet blocker.
                ENGuideType type = (ENGuideType)Enum.Parse(typeof(ENGuideType), words[1]);
                // guide enRedPacket 1.5 -2 true opens that guide at (1.5, -2, 0), with the last
                // word parsed as a bool.
                Vector3 pos = new Vector3(float.Parse(words[2]), float.Parse(words[3]), 0f);
                UIManager.Instance.OpenUI<UICtrlGuide>(pos, type, bool.Parse(words[4]));
                break;
            default:
                Console.WriteLine("commands: java METHOD VALUE, start, send METHOD [PAYLOAD], click UI.FIELD, key Escape, "
                    + "wait SECONDS, show UI [FILTER], level TARGET STAR1 STAR2 STAR3, destroy SCORE, "
                    + "blocker coin|redpacket INDEX, guide TYPE X Y LEFT, guide close, quit");
                break;
        }
    }

    private static Component FindUI(string name)
    {
        // A UI is found by object name and then by a component of the same name, so the screen's
        // object and its script must share the name.
        GameObject ui = GameObject.Find(name);
        if (ui == null)
        {
            throw new Exception(name + " is not open");
        }
        return ui.GetComponent(name);
    }

    /// <summary>
    /// Taps a button given as UI.FIELD, with more .FIELD or .INDEX steps into parts and lists.
    /// </summary>
    private static void Click(string path)
    {
        string[] steps = path.Split('.');
        object target = FindUI(steps[0]);
        foreach (string step in steps.Skip(1))
        {
            int index;
            // A step into a list reads the number as an index. A number on anything else picks a
            // child of a GameObject, and a name reads a field.
            if (target is IList list)
            {
                target = list[int.Parse(step)];
            }
            else if (int.TryParse(step, out index))
            {
                // A script the game added under an object, such as a sound switch.
                target = ((GameObject)target).transform.GetChild(index).GetComponent<MonoBehaviour>();
            }
            else
            {
                // Type.GetField with only a name finds public fields, so a private serialized
                // field can be listed by show but not passed through here.
                target = target.GetType().GetField(step).GetValue(target);
            }
        }
        // Example: X.Bubble_list.0.Bubble_btn reads the list field, takes item 0 and then its
        // Bubble_btn. A last step that is not a Button throws here.
        Button button = (Button)target;
        // The event system taps only a shown, interactable button.
        if (button.interactable && button.gameObject.activeInHierarchy)
        {
            button.onClick.Invoke();
        }
        else
        {
            Console.WriteLine(path + " can't be tapped: " + button);
        }
    }

    /// <summary>
    /// Prints each serialized field and what it shows, going into parts, lists and plain data.
    /// </summary>
    private static void Show(object owner, string prefix, string filter, int depth)
    {
        // With these flags, GetFields returns private fields declared on this type but not private
        // fields declared on a base class.
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
            {
                object value = field.GetValue(owner);
                if (value is IList list)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        ShowValue(prefix + field.Name + "." + i, list[i], filter, depth);
                    }
                }
                else
                {
                    ShowValue(prefix + field.Name, value, filter, depth);
                }
            }
        }
    }

    private static void ShowValue(string path, object value, string filter, int depth)
    {
        // The filter only limits printing. The walk below still goes into every part, so nested
        // matches are shown under parents that do not match.
        if (filter == null || path.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
        {
            Console.WriteLine("{0}: {1}", path, value);
        }
        bool isPart = value is MonoBehaviour;
        // Plain data is any non-null class that is neither a Unity object nor a string. Value
        // types such as Vector3 are printed whole.
        bool isData = value != null && !(value is UnityEngine.Object) && !(value is string) && value.GetType().IsClass;
        // Depth stops the walk three levels below the UI, which also bounds loops between parts
        // that point at each other.
        if ((isPart || isData) && depth < 3)
        {
            Show(value, path + ".", filter, depth + 1);
        }
        else if (value is GameObject parent)
        {
            // A GameObject is shown through a script on each child, at path.INDEX, the same step
            // Click takes for a number.
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                ShowValue(path + "." + i, parent.transform.GetChild(i).GetComponent<MonoBehaviour>(), filter, depth);
            }
        }
    }
}
