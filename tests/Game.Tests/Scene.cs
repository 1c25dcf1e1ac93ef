using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Tests that touch the frame loop and static game state run one at a time.</summary>
    [CollectionDefinition("Scene", DisableParallelization = true)]
    public class SceneCollection { }

    /// <summary>A fresh scene and a fresh GAME_DATA_DIR for each test.</summary>
    [Collection("Scene")]
    public abstract class SceneTest : IDisposable
    {
        protected readonly string DataDir;

        protected SceneTest()
        {
            StandInPlayer.Reset();
            TimerController.Stop("MobController"); // the scene's mob controller (Program.BuildScene) is gone with the scene
            DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            PlayerPrefs.Reload();
            MythicalBlockController.MythicalItemDefinitions = null;
        }

        protected static T Add<T>(string name = null) where T : Component
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }

        /// <summary>The scene as the host builds it, started.</summary>
        protected static void StartMining()
        {
            Program.BuildScene();
            StandInPlayer.Tick(0.01f);
        }

        /// <summary>A screen of the manager: its scene child of that name, inactive until shown.</summary>
        protected static T AddScreen<T>(UIScreenManager manager, string name) where T : Component
        {
            var screen = new GameObject(name);
            screen.transform.SetParent(manager.transform);
            screen.SetActive(false);
            return screen.AddComponent<T>();
        }

        /// <summary>A part of a screen or widget: a child object holding the component.</summary>
        protected static T Part<T>(Component owner) where T : Component
        {
            var part = new GameObject(typeof(T).Name);
            part.transform.SetParent(owner.transform);
            return part.AddComponent<T>();
        }

        /// <summary>A named child object of the parent.</summary>
        protected static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary>A named child object of the parent holding the component.</summary>
        protected static T Child<T>(GameObject parent, string name) where T : Component
        {
            return Child(parent, name).AddComponent<T>();
        }

        /// <summary>The scene unloaded: its objects are destroyed (what they started on static state stops), then dropped.</summary>
        protected static void Unload()
        {
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>(true))
                if (go && go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
            StandInPlayer.Reset();
        }

        public void Dispose()
        {
            Unload();
            if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
        }
    }
}
