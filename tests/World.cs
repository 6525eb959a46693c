using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from an empty world and empty player prefs, keeps what the game logs, and fails on
    /// an exception that a script threw inside the loop.
    /// </summary>
    public abstract class World : IDisposable
    {
        protected readonly List<string> Logs = new List<string>();
        private readonly Application.LogCallback keep;

        protected World()
        {
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) EngineHost.DestroyNow(go);
            EngineHost.routines.Clear();
            EngineHost.timers.Clear();
            EngineHost.doomed.Clear();
            PlayerPrefs.DeleteAll();
            Stores.IAPInventoryManager.SetPurchased(Product, false);
            Input.SetMouseButton(0, false);
            EngineHost.RunFrame();
            keep = (message, stack, type) => Logs.Add(type + ": " + message);
            Application.logMessageReceived += keep;
        }

        protected const string Product = "com.zenvino.musicalfireworks.enablerecording";

        /// <summary>Starts the game at Preload, as the player does.</summary>
        protected static void StartGame(bool streamerGame = false) { Example.Program.Start(streamerGame); }

        protected static void Run(string command) { Example.Program.Execute(command); }

        protected static void Frames(int count) { Example.Program.Frames(count); }

        protected static GameObject Find(string name) { return GameObject.Find(name); }

        protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

        /// <summary>A private field of a script, as the engine's inspector would show it.</summary>
        protected static T Field<T>(object target, string name)
        {
            return (T)Example.Build.FieldOf(target, name).GetValue(target);
        }

        protected static List<GameObject> Named(string prefix)
        {
            return new List<GameObject>(Array.FindAll(UnityEngine.Object.FindObjectsOfType<GameObject>(), g => g.name.StartsWith(prefix)));
        }

        public void Dispose()
        {
            Application.logMessageReceived -= keep;
            Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
        }
    }
}
