using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The app played through the start program, as a player types it.</summary>
    public static class Game
    {
        /// <summary>A new install: an empty save folder.</summary>
        public static void Install() => Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;

        /// <summary>Starts the app (its static flags as at a new start) on the title and lets its fade-in end; returns what it printed.</summary>
        public static string Start(params string[] commands)
        {
            Engine.Reset();
            TopSceneController.TopAwakeFlg = false;
            typeof(GameManager).GetField("AwakeFlg", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            return Play(() => Program.Start(), commands.Prepend("wait 1").ToArray());
        }

        public static string Play(params string[] commands) => Play(null, commands);

        static string Play(Action first, string[] commands)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                first?.Invoke();
                foreach (string command in commands) Program.Command(command);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>A new install started in a mode, with the start wall opened.</summary>
        public static void StartPlaying(string mode)
        {
            Install();
            Start("click Btn_" + mode, "wait 1", "click StartWall", "wait 1.1");
        }

        public static bool Shown(string name) => GameObject.Find(name) != null;

        /// <summary>The seconds left on the play screen's clock.</summary>
        public static float Clock() => float.Parse(Text("Label_ElapsedTime").Replace(":", "."));

        public static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

        public static string[] Panels(string sprite) => Engine.Objects
            .Where(go => go.activeInHierarchy && go.name.StartsWith("Panel") && go.GetComponent<UISprite>()?.spriteName == sprite)
            .Select(go => go.name).ToArray();

        /// <summary>Taps the flipped panel and waits for its flip and the grid's rotation.</summary>
        public static void TapFlipped() => Play("click " + Panels("Play_Panel1").Single(), "wait 1.1");

        public static string TapOther() => Play("click " + Panels("Play_Panel2").First());
    }
}
