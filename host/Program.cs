// The start: does Unity's part. It creates the scene's one object, GameLauncher, with the inspector switches
// named as arguments turned on, then runs frames of 1/60 s and reads commands from standard input, one a line:
// wait S, tap, press, release, click NAME, show, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
    const float Frame = 1f / 60f;

    static readonly string[] Switches = { "isTestUI", "isDebug", "isAutoMove", "showOperateDot", "isTestTrigger", "isNewCamerMode" };

    static int Main(string[] args)
    {
        string unknown = args.FirstOrDefault(a => !Switches.Contains(a));
        if (unknown != null)
        {
            Console.WriteLine("no switch named " + unknown + "; the switches: " + string.Join(", ", Switches));
            return 1;
        }
        // As Unity's inspector does: the switches are set before the launcher's Awake.
        GameObject go = new GameObject("GameLauncher");
        go.SetActive(false);
        GameLauncher launcher = go.AddComponent<GameLauncher>();
        foreach (string name in args)
        {
            typeof(GameLauncher).GetField(name).SetValue(launcher, true);
        }
        go.SetActive(true);
        PlayerLoop.Tick(Frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "wait":
                    float seconds;
                    if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        Console.WriteLine("usage: wait SECONDS");
                        break;
                    }
                    PlayerLoop.Run(seconds);
                    break;
                case "tap":
                    Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                    break;
                case "press":
                    Input.QueuePress(new Vector2(Screen.width / 2f, Screen.height / 2f));
                    break;
                case "release":
                    Input.QueueRelease();
                    break;
                case "click":
                    Click(words.Length > 1 ? words[1] : "");
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    PlayerLoop.Quit();
                    return 0;
                default:
                    Console.WriteLine("commands: wait S, tap, press, release, click NAME, show, quit");
                    break;
            }
        }
        PlayerLoop.Quit();
        return 0;
    }

    // An object takes clicks when it has a collider and something that answers OnClick or OnPress.
    static bool TakesClicks(GameObject go)
    {
        return go.GetComponents<Collider>().Any(c => c.enabled)
            && go.GetComponents<MonoBehaviour>().Any(mb => mb.GetType().GetMethod("OnClick", Flags) != null || mb.GetType().GetMethod("OnPress", Flags) != null);
    }

    const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;

    static void Click(string name)
    {
        GameObject[] named = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToArray();
        GameObject go = named.FirstOrDefault(TakesClicks) ?? named.FirstOrDefault();
        if (go == null)
        {
            Console.WriteLine("no active object named " + name);
            return;
        }
        UICamera.hoveredObject = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    static bool IsDigit(Transform t)
    {
        UISprite sprite = t.GetComponent<UISprite>();
        return t.gameObject.activeSelf && t.name.Length == 1 && char.IsDigit(t.name[0]) && sprite != null && sprite.spriteName.EndsWith(t.name);
    }

    // The screen: the active labels with their text, the active numbers drawn as sprites, then the active objects that take clicks.
    static void Show()
    {
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>().Where(l => l.enabled))
        {
            Console.WriteLine("label " + label.name + ": " + label.text);
        }
        // Numbers drawn as sprites (ViewTools.GenerateImgNum): children named by their digit, with a sprite named prefix + digit.
        foreach (Transform t in Object.FindObjectsOfType<Transform>().Where(t => t.childCount > 0 && t.Cast<Transform>().All(IsDigit)))
        {
            Console.WriteLine("number " + t.name + ": " + string.Concat(t.Cast<Transform>().Select(c => c.name)));
        }
        string[] buttons = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(TakesClicks).Select(g => g.name).ToArray();
        Console.WriteLine("buttons: " + string.Join(", ", buttons));
    }
}
