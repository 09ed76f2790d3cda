using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the player does: the scenes the start builds, PlayerPrefs in a file of
    /// the test's own, and the errors the game logs collected.
    /// </summary>
    public static class Play
    {
        static bool registered;
        public static readonly List<string> Errors = new List<string>();

        /// <summary>
        /// A new player: empty PlayerPrefs and Random's first seed, so a test draws the same
        /// numbers whichever tests ran before it; then the scene loaded and one frame run.
        /// </summary>
        public static void Fresh(string scene)
        {
            UnityEngine.Random.InitState(12345);
            var file = Path.Combine(Path.GetTempPath(), "metro-test-" + Guid.NewGuid().ToString("N") + ".json");
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", file);
            Restart(scene);
        }

        /// <summary>The game started again: everything destroyed, PlayerPrefs read from the file.</summary>
        public static void Restart(string scene)
        {
            if (!registered)
            {
                registered = true;
                Player.Scenes.RegisterAll();
                Application.logMessageReceived += (text, stack, type) =>
                {
                    if (type == LogType.Exception || type == LogType.Error) Errors.Add(text + "\n" + stack);
                };
            }
            Engine.Reset();
            PlayerPrefs.Reload();
            Errors.Clear();
            Engine.LoadSceneNow(scene);
            Engine.Frame();
        }

        public static string Run(string command) { return Player.Program.Run(command); }

        public static T Get<T>(string path) where T : Component
        {
            var g = Player.Program.Find(path);
            Assert.True(g != null, "no object " + path);
            return g.GetComponent<T>();
        }

        public static bool Shown(string path)
        {
            var g = Player.Program.Find(path);
            return g != null && g.activeInHierarchy;
        }
    }
}
