using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts on an empty engine, a fresh data folder and the game's statics as they are
    /// when the program starts.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            EngineHost.Reset();
            EngineHost.DataPath = DataFolder;
            ResetStatics();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
        }

        static void ResetStatics()
        {
            foreach (Type type in typeof(GameHandler).Assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition) continue;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
                type.TypeInitializer?.Invoke(null, null);
            }
        }

        protected static T Make<T>(string name = null) where T : Component
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }

        protected static void Frames(int count, float seconds = 1f / 60f)
        {
            for (int i = 0; i < count; i++) EngineHost.RunFrame(seconds);
        }
    }
}
