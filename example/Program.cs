// The start: does the engine's part for the game. Sets the settings that the Menu scene would have saved, loads the Game scene,
// then reads commands from standard input: run SECONDS, touch X Y, release, click PATH.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        // Makes float.Parse and ToString("f2") use '.' as the decimal separator on any machine
        // locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        foreach (string setting in new[] { "playerName=Player", "useRole=role_0", "id=1", "musicEffect=1", "musicSound=1" })
        {
            string[] kv = setting.Split('=');
            PlayerPrefs.SetString(kv[0], kv[1]);
        }
        // Arguments are written after the defaults, so an argument such as playerName=X replaces
        // the default for that key.
        foreach (string arg in args)
        {
            // Splits at the first '=' only, so "a=b=c" stores "b=c" under a.
            string[] kv = arg.Split('=', 2);
            PlayerPrefs.SetString(kv[0], kv[1]);
        }
        GameScene.Load();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Repeated spaces are ignored, and a blank line yields no words and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "run" && words.Length == 2)
            {
                Engine.Run(float.Parse(words[1]));
                PrintScreen();
            }
            else if (words[0] == "touch" && words.Length == 3)
            {
                // Stays held across later run commands until release, which is how Joystick sees a
                // drag.
                Input.mouseHeld = true;
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
            }
            else if (words[0] == "release")
            {
                Input.mouseHeld = false;
            }
            else if (words[0] == "click" && words.Length == 2)
            {
                Click(words[1]);
            }
            else
            {
                // Also printed for a known command with the wrong number of words.
                Console.WriteLine("commands: run SECONDS, touch X Y, release, click PATH");
            }
        }
    }

    public static void Click(string path)
    {
        // The path is relative to UI Root. SendMessage calls OnClick on every behaviour of the
        // object, so a UIButton runs its onClick list and a UIEventListener runs its delegate.
        Transform button = SceneManager.GetActiveScene().name == "Game" ? UnityEngine.Object.FindObjectOfType<UIRoot>().transform.Find(path) : null;
        if (button == null || !button.gameObject.activeInHierarchy)
            Console.WriteLine("no shown button at " + path);
        else
            button.gameObject.SendMessage("OnClick");
    }

    static void PrintScreen()
    {
        Console.WriteLine("-- " + Time.time.ToString("f2") + "s");
        if (SceneManager.GetActiveScene().name != "Game")
        {
            Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            return;
        }
        Transform root = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
        PrintLabels(root.Find("Camera"), "Camera");
        // Prints the position in UI Root's local units, and the heading is transform.up.
        Transform player = root.Find("player");
        Console.WriteLine("player: " + player.localPosition.x.ToString("f0") + ", " + player.localPosition.y.ToString("f0")
            + " heading " + player.up.x.ToString("f2") + ", " + player.up.y.ToString("f2") + (player.gameObject.activeInHierarchy ? "" : " (not shown)"));
    }

    /// <summary>
    /// Recurses through every child, but prints only enabled labels that are activeInHierarchy,
    /// each as a slash-joined path from Camera.
    /// </summary>
    static void PrintLabels(Transform t, string path)
    {
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && label.enabled && t.gameObject.activeInHierarchy)
            Console.WriteLine(path + ": " + label.text);
        foreach (Transform child in t)
        {
            PrintLabels(child, path + "/" + child.name);
        }
    }
}
