// Stand-in for the Unity player, which is not rebuilt: builds the scene, runs frames of 1/60 s and takes
// typed commands, one a line:
//   click NAME [N]   the Nth active button of that name (1 by default)
//   tap [X Y]        a press and a release at that screen point (default: the centre of 720x1280)
//   swipe DX         a press at the centre and a release DX pixels to the side
//   wait SECONDS     runs the frames of that time
//   show             the screen: the active dialogs' texts, buttons and images; the role, the blocks, the camera
//   pause, resume    the application is paused or resumed
//   quit             the application quits (also at the end of the input)
// The saved game is kept in playerprefs.txt in the working folder, or where PLAYER_PREFS points.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    public Player(string prefsPath = null)
    {
        Engine.reset();
        PlayerPrefs.open(prefsPath ?? Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "playerprefs.txt");
        Application.identifier = "com.example.blocks";
        Scene.build();
        Engine.load();
        // The first frame is drawn before any input is read.
        Engine.frame();
    }

    public static void Main()
    {
        Player player = new Player();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            if (!player.run(line))
                return;
        }
        player.run("quit");
    }

    // Runs one command; false once the application has quit.
    public bool run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;

        switch (words[0])
        {
            case "click":
                click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                break;
            case "tap":
                float x = words.Length > 2 ? number(words[1]) : 360.0f;
                float y = words.Length > 2 ? number(words[2]) : 640.0f;
                press(x, y, x);
                break;
            case "swipe":
                press(360.0f, 640.0f, 360.0f + number(words[1]));
                break;
            case "wait":
                for (int n = (int)Math.Round(number(words[1]) * 60); n > 0; n--)
                    Engine.frame();
                break;
            case "show":
                show();
                break;
            case "pause":
            case "resume":
                foreach (MonoBehaviour behaviour in Engine.activeComponents<MonoBehaviour>())
                    Engine.send(behaviour, "OnApplicationPause", words[0] == "pause");
                break;
            case "quit":
                foreach (MonoBehaviour behaviour in Engine.activeComponents<MonoBehaviour>())
                    Engine.send(behaviour, "OnApplicationQuit");
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    static float number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void click(string name, int index)
    {
        Button button = Engine.activeComponents<Button>().Where(b => b.gameObject.name == name && onScreen(b.transform)).Skip(index - 1).FirstOrDefault();
        if (button == null)
            Console.WriteLine("no button " + name + " " + index);
        else if (!button.enabled)
            Console.WriteLine("button " + name + " is disabled");
        else
            button.onClick.Invoke();
    }

    // A press in one frame and a release in the next.
    static void press(float x, float y, float releaseX)
    {
        Input.mousePosition = new Vector3(x, y, 0.0f);
        Input.buttonDown = true;
        Engine.frame();
        Input.buttonDown = false;
        Input.mousePosition = new Vector3(releaseX, y, 0.0f);
        Input.buttonUp = true;
        Engine.frame();
        Input.buttonUp = false;
    }

    static string f(float value)
    {
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    static string sprite(Sprite value)
    {
        return value ? value.name : "none";
    }

    static void show()
    {
        Console.WriteLine("time " + f(Time.time));
        GameObject canvas = Engine.roots.First(r => r.name == "Canvas");
        foreach (Transform dialog in canvas.transform.children.Where(d => d.gameObject.activeSelf))
        {
            Console.WriteLine("dialog " + dialog.gameObject.name);
            showUI(dialog, "  ");
        }

        role player = gameManager._scriptRole;
        Console.WriteLine("role (" + f(player.transform.position.x) + ", " + f(player.transform.position.y) + ") " + player._state
            + " sprite " + sprite(player.GetComponent<SpriteRenderer>().sprite) + ", eyes " + sprite(player._objEyes.GetComponent<SpriteRenderer>().sprite) + " at x " + f(player._objEyes.transform.localPosition.x));
        foreach (Transform child in gameManager._scriptSpawn.transform.children.Where(c => !c.destroyed))
        {
            Vector3 p = child.position;
            string where = "(" + f(p.x) + ", " + f(p.y) + ")";
            if (child.GetComponent<block>())
                Console.WriteLine("block " + child.GetComponent<block>()._posY + " " + where + " " + child.GetComponent<block>()._state + " sprite " + sprite(child.GetComponent<SpriteRenderer>().sprite));
            else if (child.GetComponent<line>())
                Console.WriteLine("line " + child.GetComponent<line>()._nHeight + " " + where + " \"" + child.GetComponent<line>()._textTitle.text + "\"");
            else
                Console.WriteLine("flyer " + where + " sprite " + sprite(child.GetComponent<SpriteRenderer>().sprite));
        }
        Console.WriteLine("camera y " + f(Camera.main.transform.position.y) + ", size " + f(Camera.main.orthographicSize)
            + "; background " + sprite(gameManager._scriptBackground.transform.children.Last().GetComponent<SpriteRenderer>().sprite));
    }

    // A UI object within the 720x1280 screen, where a user sees it and can click it.
    static bool onScreen(Transform ui)
    {
        return ui.position.x >= 0.0f && ui.position.x <= 720.0f && ui.position.y >= 0.0f && ui.position.y <= 1280.0f;
    }

    static void showUI(Transform parent, string indent)
    {
        foreach (Transform child in parent.children.Where(c => c.gameObject.activeSelf && !c.destroyed))
        {
            GameObject obj = child.gameObject;
            Image image = obj.GetComponent<Image>();
            string look = (image && image.sprite ? " sprite " + image.sprite.name : "") + (image && image.color.a < 1.0f ? " alpha " + f(image.color.a) : "");
            string shown = null;
            if (obj.GetComponent<Text>())
                shown = "text " + obj.name + ": \"" + obj.GetComponent<Text>().text + "\"";
            else if (obj.GetComponent<Button>())
                shown = "button " + obj.name + (obj.GetComponent<Button>().enabled ? "" : " (disabled)") + look;
            else if (image)
                shown = "image " + obj.name + look;
            if (shown != null && onScreen(child))
                Console.WriteLine(indent + shown);
            showUI(child, shown != null ? indent + "  " : indent);
        }
    }
}
