using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one global scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts with an empty scene, a fresh clock and its own saved-data folder.
    public abstract class SceneTest : IDisposable
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected SceneTest()
        {
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            PlayerLoop.Reset();
            ResetSingletons();
        }

        // As a new start of the program: the game's singletons (with their listeners) are made anew.
        static void ResetSingletons()
        {
            foreach (Type t in new[] { typeof(EventDispatcher), typeof(Singleton<EventSystem>), typeof(Singleton<ViewModuleManager>), typeof(Singleton<DataModuleManager>), typeof(Singleton<GameApp>) })
            {
                t.GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        protected static GameDataModule GameData
        {
            get { return DataModuleManager.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule); }
        }

        protected static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
        }

        public virtual void Dispose()
        {
            PlayerLoop.Reset();
            Directory.Delete(DataDir, true);
        }
    }
}
