using System;
using System.IO;
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh start of the app with its own save folder, played through the start program.</summary>
    public static class Game
    {
        public static void Start(params string[] commands)
        {
            Engine.Reset();
            TopSceneController.TopAwakeFlg = false;
            Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
            Program.Start();
            Play(commands);
        }

        public static void Play(params string[] commands)
        {
            foreach (string command in commands) Program.Command(command);
        }

        public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    }
}
