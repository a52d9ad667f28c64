/*
 * Drives the game from typed commands: Main makes the save folder, Start registers the scene
 * builders and loads SceneTop, and each line of the file named by the first argument, or of
 * standard input, goes to Command until input ends or a quit. Click, background and foreground
 * each run one frame after their message, wait runs frames for its seconds, and show prints
 * without running any.
 */
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays the Unity player's part: loads SceneTop, then runs frames and the player's typed
    /// commands, from standard input or a file.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // CaptureScreenshot writes into this folder without creating it, so it has to exist
            // before any game code runs.
            Directory.CreateDirectory(Application.persistentDataPath);
            Start();
            using TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null && Command(line)) { }
        }

        public static void Start()
        {
            Scenes.Register();
            Engine.Load("SceneTop");
        }

        /// <summary>Runs one command; false when it ends the game.</summary>
        public static bool Command(string line)
        {
            // The limit of 2 keeps the rest of the line whole, so "click Btn Normal" looks up an
            // object named "Btn Normal".
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length > 0 ? words[0] : "")
            {
                case "click":
                    string name = words.Length > 1 ? words[1] : "";
                    GameObject target = GameObject.Find(name);
                    if (target == null) Console.WriteLine("No active object " + name);
                    else target.SendMessage("OnClick");
                    Engine.Frame();
                    break;
                case "wait":
                    Engine.Run(float.Parse(words[1]));
                    break;
                case "background":
                case "foreground":
                    Engine.Broadcast("OnApplicationPause", words[0] == "background");
                    Engine.Frame();
                    break;
                case "show":
                    foreach (GameObject go in Engine.Objects)
                    {
                        if (!go.activeInHierarchy) continue;
                        // Takes label text first, then sprite name, then slider value, so a slider
                        // at 0.5 prints "0.50"; escaping newlines keeps one object per output
                        // line.
                        string text = go.GetComponent<UILabel>()?.text ?? go.GetComponent<UISprite>()?.spriteName ?? go.GetComponent<UISlider>()?.value.ToString("0.00");
                        if (text != null) Console.WriteLine(go.name + ": " + text.Replace("\n", "\\n"));
                    }
                    break;
                case "quit":
                    return false;
                case "":
                    break;
                default:
                    Console.WriteLine("Commands: click NAME, wait SECONDS, background, foreground, show, quit");
                    break;
            }
            return true;
        }
    }
}
