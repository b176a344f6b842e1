// The player's input as typed lines (see README, "The start"): each command acts on the scene as
// a touch would, then one frame runs; `wait S` runs S*60 frames; `show` prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Commands
{
    readonly Scene scene;
    readonly TextWriter output;

    public Commands(Scene scene, TextWriter output)
    {
        this.scene = scene;
        this.output = output;
    }

    // Reads commands until `quit` or the end of the input, then quits the game.
    public void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (!Execute(line))
                return;
        }
        Engine.Quit();
    }

    // Runs one command line; false after `quit`.
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        try
        {
            switch (words[0])
            {
                case "tap":
                    if (Need(words, 2) && Tap(words[1]))
                        Frames(1);
                    break;
                case "type":
                    if (Need(words, 2) && Type(words[1], words.Length > 2 ? words[2] : ""))
                        Frames(1);
                    break;
                case "joy":
                    if (Need(words, 2) && Joy(Angle(words[1])))
                        Frames(1);
                    break;
                case "release":
                    if (Release())
                        Frames(1);
                    break;
                case "drag":
                    if (Need(words, 3) && Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)))
                        Frames(1);
                    break;
                case "swipe":
                    if (Need(words, 2))
                    {
                        Swipe(Angle(words[1]));
                        Frames(1);
                    }
                    break;
                case "touch":
                    if (Need(words, 2))
                    {
                        Input.Press(Away(Angle(words[1])));
                        Frames(1);
                    }
                    break;
                case "wait":
                    if (Need(words, 2))
                        Frames((int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60));
                    break;
                case "show":
                    Show();
                    break;
                case "images":
                    Images();
                    break;
                case "quit":
                    Engine.Quit();
                    return false;
                default:
                    output.WriteLine("error: unknown command " + words[0]);
                    break;
            }
        }
        catch (FormatException)
        {
            output.WriteLine("error: not a number in: " + line);
        }
        return true;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step();
    }

    bool Need(string[] words, int count)
    {
        if (words.Length >= count)
            return true;
        output.WriteLine("error: " + words[0] + " needs an argument");
        return false;
    }

    static float Angle(string degrees)
    {
        return float.Parse(degrees, CultureInfo.InvariantCulture) * (float)Math.PI / 180f;
    }

    GameObject Target(string path)
    {
        GameObject go = scene.Find(path);
        if (go == null)
            output.WriteLine("error: no object " + path);
        return go;
    }

    // As the event system does: a widget takes a touch only when it is active, and no canvas group
    // above it is hidden from touches.
    static bool Reachable(GameObject go)
    {
        if (!go.activeInHierarchy)
            return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup g = t.GetComponent<CanvasGroup>();
            if (g != null && g.enabled && (!g.blocksRaycasts || !g.interactable))
                return false;
        }
        return true;
    }

    // Seen on screen: active, and no canvas group above it faded out.
    static bool Visible(GameObject go)
    {
        if (!go.activeInHierarchy)
            return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup g = t.GetComponent<CanvasGroup>();
            if (g != null && g.enabled && g.alpha <= 0f)
                return false;
        }
        return true;
    }

    bool Tap(string path)
    {
        GameObject go = Target(path);
        if (go == null)
            return false;
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        if (button == null && toggle == null && trigger == null)
        {
            output.WriteLine("error: nothing to tap at " + path);
            return false;
        }
        if (!Reachable(go))
        {
            output.WriteLine("error: " + path + " is not active or takes no touch");
            return false;
        }
        if (trigger != null)
            Fire(trigger, "PointerDown");
        if (button != null && button.enabled && button.interactable)
            button.onClick.Invoke();
        else if (toggle != null && toggle.enabled && toggle.interactable)
            toggle.isOn = !toggle.isOn;
        else if (trigger == null)
            output.WriteLine("error: " + path + " is not interactable");
        if (trigger != null)
            Fire(trigger, "PointerClick");
        return true;
    }

    static void Fire(EventTrigger trigger, string eventName)
    {
        foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
            if (entry.eventID.ToString() == eventName)
                entry.callback.Invoke(new BaseEventData());
    }

    bool Type(string path, string text)
    {
        GameObject go = Target(path);
        if (go == null)
            return false;
        InputField field = go.GetComponent<InputField>();
        if (field == null || !Reachable(go) || !field.interactable)
        {
            output.WriteLine("error: no input field to type in at " + path);
            return false;
        }
        field.text = text;
        field.onEndEdit.Invoke(text);
        return true;
    }

    // A finger dragged sideways on a scroll view: BeginDrag, its content moved by the distance,
    // EndDrag.
    bool Drag(string path, float distance)
    {
        GameObject go = Target(path);
        if (go == null)
            return false;
        ScrollRect scroll = go.GetComponent<ScrollRect>();
        if (scroll == null || scroll.content == null || !Reachable(go))
        {
            output.WriteLine("error: no scroll view to drag at " + path);
            return false;
        }
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        if (trigger != null)
            Fire(trigger, "BeginDrag");
        scroll.content.anchoredPosition += new Vector2(distance, 0f);
        if (trigger != null)
            Fire(trigger, "EndDrag");
        return true;
    }

    // The joystick JoystickMoveCtrl steers by ("Move"), while it is switched on and its panel
    // takes touches.
    ETCJoystick Joystick()
    {
        ETCJoystick joystick = ETCInput.GetControlJoystick("Move");
        if (!joystick.activated || !Reachable(scene.Find("Canvas/JoystickMoveCtrl")))
        {
            output.WriteLine("error: the joystick is off");
            return null;
        }
        return joystick;
    }

    bool Joy(float radians)
    {
        ETCJoystick joystick = Joystick();
        if (joystick == null)
            return false;
        joystick.onMove.Invoke(new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians)));
        return true;
    }

    bool Release()
    {
        ETCJoystick joystick = Joystick();
        if (joystick == null)
            return false;
        joystick.onMoveEnd.Invoke();
        return true;
    }

    // A swipe ending a quarter of the screen's width from its centre (where the camera keeps the
    // player) in that direction.
    static void Swipe(float radians)
    {
        Gesture gesture = new Gesture();
        gesture.position = Away(radians);
        EasyTouch.RaiseSwipe(gesture);
    }

    // The screen point a quarter of the screen's width from its centre in that direction (a
    // swipe's end, a touch).
    static Vector2 Away(float radians)
    {
        float reach = Screen.width / 4f;
        return new Vector2(Screen.width / 2f + (float)Math.Cos(radians) * reach, Screen.height / 2f + (float)Math.Sin(radians) * reach);
    }

    // Each visible Image that has a sprite, with the sprite's name (the art's name; the scene names
    // skin sprites by their config id), in scene order.
    public void Images()
    {
        foreach (GameObject go in scene.All())
        {
            Image image = go.GetComponent<Image>();
            if (Visible(go) && image != null && image.enabled && image.sprite != null)
                output.WriteLine("image " + Scene.PathOf(go) + ": " + image.sprite.name);
        }
    }

    // Each visible Text with its content, and each visible Button, in scene order.
    public void Show()
    {
        foreach (GameObject go in scene.All())
        {
            if (!Visible(go))
                continue;
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
                output.WriteLine("text " + Scene.PathOf(go) + ": " + (text.text ?? "").Replace("\n", "\\n"));
            Button button = go.GetComponent<Button>();
            if (button != null && button.enabled)
                output.WriteLine("button " + Scene.PathOf(go));
        }
    }
}
