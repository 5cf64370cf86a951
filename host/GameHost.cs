using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using JoyStickNew;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part: loads the first scene, runs the frames and turns typed commands into
/// touches, key presses, moves and waits.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// The commands a player can type, one a line.
    /// </summary>
    public const string Usage = "commands: click BUTTON METHOD [ARG] | key KEY | move OBJECT X Y Z | wait SECONDS | show";

    /// <summary>
    /// Starts the game afresh: scenes and prefabs registered, the first scene loaded, one frame run.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Menus.Register();
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command and then its frames (one, or as many as a wait lasts). Returns false once
    /// the game has asked to quit.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length >= 3:
                Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Input.PressKey(key);
                break;
            case "move" when words.Length == 5:
                GameObject target = Find(words[1]);
                if (target == null)
                {
                    Console.WriteLine("No active object " + words[1]);
                    break;
                }
                if (target.CompareTag("Player") && !PlayerCanMove(target))
                {
                    Console.WriteLine("The player can't move now");
                    break;
                }
                target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "wait" when words.Length == 2:
                frames = Math.Max(1, (int)Math.Round(Number(words[1]) / Engine.FrameTime));
                break;
            case "show":
                Console.Write(Show());
                break;
            case null:
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            Engine.Frame();
        }
        return !Application.quitRequested;
    }

    /// <summary>
    /// The joystick's part: the player moves only while the HUD shows the joystick, its controller
    /// has a speed and time runs.
    /// </summary>
    static bool PlayerCanMove(GameObject player)
    {
        return Find("Joystick") != null && player.GetComponent<Controller3DExample>().movementSpeed > 0f && Time.timeScale > 0f;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Every active object, parents before their children.
    /// </summary>
    public static IEnumerable<GameObject> ActiveObjects()
    {
        return Engine.Roots.Where(g => g.activeSelf).SelectMany(Tree);
    }

    static IEnumerable<GameObject> Tree(GameObject root)
    {
        return new[] { root }.Concat(Enumerable.Range(0, root.transform.childCount)
            .Select(i => root.transform.GetChild(i).gameObject).Where(g => g.activeSelf).SelectMany(Tree));
    }

    /// <summary>
    /// The active object of that name (a clone answers to its prefab's name), else of that tag.
    /// </summary>
    public static GameObject Find(string nameOrTag)
    {
        List<GameObject> active = ActiveObjects().ToList();
        return active.FirstOrDefault(g => g.name == nameOrTag || g.name == nameOrTag + "(Clone)")
            ?? active.FirstOrDefault(g => g.CompareTag(nameOrTag));
    }

    /// <summary>
    /// A touch on a button, as Unity's Button calls its On Click: the active button of that name,
    /// enabled and interactable, calls the method, with its argument, on its own scripts, else on
    /// its parents' scripts, nearest first.
    /// </summary>
    static void Click(string buttonName, string methodName, string argument)
    {
        Button button = ActiveObjects().FirstOrDefault(g => g.name == buttonName)?.GetComponent<Button>();
        if (button == null || !button.enabled || !button.interactable)
        {
            Console.WriteLine("No button to touch: " + buttonName);
            return;
        }
        for (Transform holder = button.transform; holder != null; holder = holder.parent)
        {
            foreach (Component script in holder.GetComponents(typeof(MonoBehaviour)))
            {
                MethodInfo method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
                if (method != null)
                {
                    object[] arguments = argument == null ? new object[0] : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                    try
                    {
                        method.Invoke(script, arguments);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                    return;
                }
            }
        }
        Console.WriteLine("Nothing on " + buttonName + " answers " + methodName);
    }

    /// <summary>
    /// The active objects as a tree: name, tag, position and rotation, and what a player would see
    /// on each.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject gameObject in ActiveObjects())
        {
            Show(gameObject, text);
        }
        return text.ToString();
    }

    static void Show(GameObject gameObject, StringBuilder text)
    {
        for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
        {
            text.Append("  ");
        }
        text.Append(gameObject.name);
        if (!gameObject.CompareTag("Untagged"))
        {
            text.Append(" [").Append(gameObject.tag).Append(']');
        }
        if (!(gameObject.transform is RectTransform rect))
        {
            text.Append(' ').Append(gameObject.transform.position);
        }
        else
        {
            if (!rect.localPosition.Equals(Vector3.zero))
            {
                text.Append(" position=").Append(rect.localPosition);
            }
            if (!rect.anchoredPosition.Equals(new Vector2()))
            {
                text.Append(" anchoredPosition=").Append(rect.anchoredPosition);
            }
        }
        Vector3 angles = gameObject.transform.localRotation.eulerAngles;
        if (angles.magnitude > 0.01f)
        {
            text.Append(" rotation=").Append(angles);
        }
        if (!gameObject.transform.localScale.Equals(Vector3.one))
        {
            text.Append(" scale=").Append(gameObject.transform.localScale);
        }
        Text label = gameObject.GetComponent<Text>();
        if (label != null)
        {
            text.Append(" \"").Append(label.text).Append('"');
        }
        Image image = gameObject.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
        {
            text.Append(" sprite=").Append(image.sprite.name);
        }
        Button button = gameObject.GetComponent<Button>();
        if (button != null)
        {
            text.Append(button.interactable ? " button" : " button (locked)");
        }
        CanvasGroup group = gameObject.GetComponent<CanvasGroup>();
        if (group != null)
        {
            text.Append(" alpha=").Append(group.alpha.ToString(CultureInfo.InvariantCulture));
        }
        NPCAnimationController animation = gameObject.GetComponent<NPCAnimationController>();
        if (animation != null)
        {
            text.Append(" animation=").Append(animation.currAnimState);
        }
        foreach (Component component in gameObject.GetComponents(typeof(Component)))
        {
            if (component is Behaviour behaviour && !behaviour.enabled || component is Collider collider && !collider.enabled)
            {
                text.Append(' ').Append(component.GetType().Name).Append(" off");
            }
        }
        text.AppendLine();
    }
}
