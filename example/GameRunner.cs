using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game as Unity would: the scene and prefab tables, the frames, and the typed commands.
/// The tests drive it the same way.
/// </summary>
public class GameRunner
{
    public const int ClickFrames = 5;

    private string saveDir;

    public string SaveDir
    {
        get { return saveDir; }
    }

    public GameRunner(string saveDir)
    {
        this.saveDir = saveDir;
    }

    public void Start()
    {
        Boot();
        RunWhileLoading();
    }

    /// <summary>
    /// Loads the first scene and runs its first frame.
    /// </summary>
    public void Boot()
    {
        EngineLoop.Reset();
        Directory.CreateDirectory(saveDir);
        Application.persistentDataPath = saveDir;
        Resources.PrefabFactory = Prefabs.Build;
        SceneManager.SceneBuilder = Scenes.Build;
        // The project's layer collision matrix: the grenades' areas ("Ignore Raycast", 2) meet only
        // the zombies (15) and the walls (16).
        for (int layer = 0; layer < 32; layer++)
        {
            Physics.IgnoreLayerCollision(2, layer, layer != 15 && layer != 16);
        }
        SceneManager.LoadScene("Loading");
        EngineLoop.Frames(2);
    }

    /// <summary>
    /// Prints the loading screen once when one is up, runs frames while it is, then a few more so the
    /// scene's start runs through.
    /// </summary>
    public void RunWhileLoading()
    {
        if (SceneManager.GetActiveScene().name == "Loading")
        {
            Console.Write(Show());
        }
        for (int i = 0; i < 2000 && SceneManager.GetActiveScene().name == "Loading"; i++)
        {
            EngineLoop.Frame();
        }
        EngineLoop.Frames(30);
    }

    public string Command(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Need(words, 3);
                Click(words[1], words[2]);
                return string.Empty;
            case "frames":
                Need(words, 2);
                Frames(int.Parse(words[1]));
                return string.Empty;
            case "key":
                Need(words, 2);
                Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                return string.Empty;
            case "show":
                return Show();
            case "drag":
                Need(words, 3);
                float dx;
                if (float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx))
                {
                    Drag(dx, Number(words[2]));
                }
                else
                {
                    Drag(words[1], Number(words[2]));
                }
                return string.Empty;
            case "gyro":
                Need(words, 4);
                Gyro(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
                return string.Empty;
            case "mouse":
                Need(words, 3);
                Mouse(Number(words[1]), Number(words[2]));
                return string.Empty;
        }
        throw new ArgumentException("unknown command: " + words[0]);
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void Need(string[] words, int count)
    {
        if (words.Length < count)
        {
            throw new ArgumentException("usage: click OBJECT METHOD | drag SCROLLBAR VALUE | drag DX DY | gyro X Y Z | mouse X Y | frames N | key NAME | show | quit");
        }
    }

    public void Frames(int count)
    {
        EngineLoop.Frames(count);
        if (SceneManager.GetActiveScene().name == "Loading")
        {
            RunWhileLoading();
        }
    }

    public void Key(KeyCode key)
    {
        Input.PressKey(key);
        Frames(2);
    }

    /// <summary>
    /// What a tap on a button does: the prefab sends the method to the components of the object.
    /// </summary>
    public void Click(string objectName, string method)
    {
        GameObject target = Find(objectName);
        if (target == null)
        {
            throw new ArgumentException("no active object " + objectName);
        }
        if ((EventLayerManager.Instance.EventMask & (1 << target.layer)) == 0)
        {
            throw new ArgumentException(objectName + " takes no taps now");
        }
        // A button sends its message to the component that handles it: on the button or above it.
        Transform receiver = target.transform;
        while (receiver.parent != null && !Handles(receiver, method))
        {
            receiver = receiver.parent;
        }
        receiver.gameObject.SendMessage(method);
        Frames(ClickFrames);
    }

    private static bool Handles(Transform tran, string method)
    {
        foreach (MonoBehaviour behaviour in tran.GetComponents<MonoBehaviour>())
        {
            if (behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Moves a held scrollbar to a value, as a drag along it does.
    /// </summary>
    public void Drag(string objectName, float value)
    {
        GameObject target = Find(objectName);
        tk2dUIScrollbar scrollbar = target == null ? null : target.GetComponent<tk2dUIScrollbar>();
        if (scrollbar == null)
        {
            throw new ArgumentException("no active scrollbar " + objectName);
        }
        scrollbar.Value = value;
        Frames(ClickFrames);
    }

    /// <summary>
    /// A finger put on the middle of the screen, moved by dx, dy pixels (at most 20 a frame, as a
    /// finger moves) and lifted: what turns the view in touch mode.
    /// </summary>
    public void Drag(float dx, float dy)
    {
        Vector2 at = new Vector2(640f, 360f);
        Input.SetTouches(new Touch(0, at, Vector2.zero, TouchPhase.Began));
        EngineLoop.Frame();
        int steps = Math.Max(1, Mathf.CeilToInt(Mathf.Max(Mathf.Abs(dx), Mathf.Abs(dy)) / 20f));
        Vector2 step = new Vector2(dx / steps, dy / steps);
        for (int i = 0; i < steps; i++)
        {
            at += step;
            Input.SetTouches(new Touch(0, at, step, TouchPhase.Moved));
            EngineLoop.Frame();
        }
        Input.SetTouches(new Touch(0, at, Vector2.zero, TouchPhase.Ended));
        EngineLoop.Frame();
    }

    /// <summary>
    /// Holds the device at these euler angles: what turns the view in gyroscope mode.
    /// </summary>
    public void Gyro(Vector3 euler)
    {
        Input.SetGyroAttitude(Quaternion.Euler(euler));
        Frames(2);
    }

    /// <summary>
    /// Moves the pointer to a point of the screen, as a finger held on it does; a button that
    /// reads the pointer on its press and release (a swipe) takes it from there.
    /// </summary>
    public void Mouse(float x, float y)
    {
        Input.SetMouse(new Vector3(x, y, 0f), Input.GetMouseButton(0));
    }

    /// <summary>
    /// The active object of that name; "NAME#N" is the N-th of several (from 1), in the order the
    /// objects were made, which a sorted list on the screen need not follow.
    /// </summary>
    public static GameObject Find(string objectName)
    {
        int skip = 0;
        int mark = objectName.LastIndexOf('#');
        if (mark > 0)
        {
            skip = int.Parse(objectName.Substring(mark + 1)) - 1;
            objectName = objectName.Substring(0, mark);
        }
        foreach (GameObject root in EngineLoop.Roots)
        {
            Transform found = Find(root.transform, objectName, ref skip);
            if (found != null)
            {
                return found.gameObject;
            }
        }
        return null;
    }

    private static Transform Find(Transform tran, string objectName, ref int skip)
    {
        if (!tran.gameObject.activeInHierarchy)
        {
            return null;
        }
        if (tran.name == objectName && skip-- == 0)
        {
            return tran;
        }
        for (int i = 0; i < tran.childCount; i++)
        {
            Transform found = Find(tran.GetChild(i), objectName, ref skip);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The screen: each active box with the visible texts and sprite names under it.
    /// </summary>
    public string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject root in EngineLoop.Roots)
        {
            ShowBoxes(root.transform, screen);
        }
        return screen.ToString();
    }

    private static void ShowBoxes(Transform tran, StringBuilder screen)
    {
        if (!tran.gameObject.activeInHierarchy)
        {
            return;
        }
        if (tran.GetComponent<UIBoxBase>() != null || tran.GetComponent<LoadingManager>() != null)
        {
            screen.AppendLine("[" + tran.name + "]");
            ShowContent(tran, screen);
            return;
        }
        for (int i = 0; i < tran.childCount; i++)
        {
            ShowBoxes(tran.GetChild(i), screen);
        }
    }

    private static void ShowContent(Transform box, StringBuilder screen)
    {
        for (int i = 0; i < box.childCount; i++)
        {
            Transform child = box.GetChild(i);
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (child.GetComponent<UIBoxBase>() != null)
            {
                ShowBoxes(child, screen);
                continue;
            }
            EasyFontTextMesh text = child.GetComponent<EasyFontTextMesh>();
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                screen.AppendLine("  " + child.name + ": " + text.text);
            }
            tk2dBaseSprite sprite = child.GetComponent<tk2dBaseSprite>();
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
            {
                screen.AppendLine("  " + child.name + " <" + sprite.spriteName + ">" + Shown(sprite));
            }
            ShowContent(child, screen);
        }
    }

    /// <summary>
    /// How much of a clipped sprite (a bar such as the HP bar) shows, e.g. " 70%".
    /// </summary>
    private static string Shown(tk2dBaseSprite sprite)
    {
        tk2dClippedSprite clipped = sprite as tk2dClippedSprite;
        if (clipped == null)
        {
            return string.Empty;
        }
        Rect clip = clipped.ClipRect;
        return " " + Mathf.RoundToInt((Mathf.Clamp01(clip.x + clip.width) - Mathf.Clamp01(clip.x)) * 100) + "%";
    }

    public void Quit()
    {
        EngineLoop.Quit();
    }
}
