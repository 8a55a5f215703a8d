/*
 * Each test class starts from the same state. The constructor resets the engine host, points its
 * data path at a new temporary folder, and restores the game assembly's writable static fields
 * from a snapshot. That snapshot is taken once per process, after every class constructor has run.
 * Dispose resets the engine again, deletes the folder, and then fails the test with the first
 * exception any script callback raised, reporting how many there were. The helpers set and read
 * private fields by reflection, add components to new objects, build a player shot and step
 * frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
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
        /// <summary>
        /// Unique for each test instance. Dispose deletes it only if something created it during
        /// the test.
        /// </summary>
        protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            EngineHost.Reset();
            EngineHost.DataPath = DataFolder;
            ResetStatics();
        }

        public void Dispose()
        {
            // Copied before the Reset below, so the exceptions are still in hand after the folder
            // is deleted.
            var thrown = new List<Exception>(EngineHost.Exceptions);
            EngineHost.Reset();
            if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
            if (thrown.Count > 0) throw new InvalidOperationException(thrown.Count + " script callback(s) threw", thrown[0]);
        }

        static readonly List<KeyValuePair<FieldInfo, object>> initialStatics = SnapshotStatics();

        static List<KeyValuePair<FieldInfo, object>> SnapshotStatics()
        {
            var snapshot = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type type in typeof(GameHandler).Assembly.GetTypes())
            {
                // Open generic definitions are skipped because their static fields can't be read
                // or set without type arguments.
                if (type.IsGenericTypeDefinition) continue;
                // Runs each static constructor now so the snapshot holds initialised values. A
                // later first use can't run it again and overwrite a restored value.
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only writable statics are kept. Constants and readonly fields are left
                    // alone.
                    if (!f.IsLiteral && !f.IsInitOnly) snapshot.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
                }
            }
            return snapshot;
        }

        // Collections are copied, so a test that fills one doesn't fill the next test's.
        static object Copy(object value)
        {
            if (value is Array array) return array.Clone();
            // Generic collections are rebuilt through their constructor that takes a collection,
            // so the new one holds the same elements, and the elements themselves are shared. Any
            // other reference type is shared as it is.
            if (value != null && value.GetType().Namespace == "System.Collections.Generic") return Activator.CreateInstance(value.GetType(), value);
            return value;
        }

        static void ResetStatics()
        {
            // Copies again on each restore, so a test that fills a collection never changes the
            // snapshot.
            foreach (var initial in initialStatics) initial.Key.SetValue(null, Copy(initial.Value));
        }

        protected const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Sets inspector fields, private ones too, as a scene gives them: name, value, name, value...</summary>
        protected static void Set(object target, params object[] fieldsAndValues)
        {
            // Names and values alternate. An odd count, or a name the type doesn't have, makes
            // this throw.
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                target.GetType().GetField((string)fieldsAndValues[i], Any).SetValue(target, fieldsAndValues[i + 1]);
        }

        protected static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        protected static T Make<T>(string name = null) where T : Component
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }

        /// <summary>A player's shot flying along +z at 30 a second; it hits in a FixedUpdate, as in a stage.</summary>
        protected static PlayerProjectiles Shot(Vector3 position, float radius = 0f)
        {
            var go = new GameObject("Shot");
            go.transform.position = position;
            go.AddComponent<Rigidbody>().useGravity = false;
            PlayerProjectiles shot = go.AddComponent<PlayerProjectiles>();
            shot.speed = 30f;
            shot.explosion = new GameObject("Boom");
            // A mask of -1 has every bit set, so the shot can hit any layer.
            Set(shot, "layermask", (LayerMask)(-1), "damageRadious", radius);
            return shot;
        }

        protected static void Frames(int count, float seconds = 1f / 60f)
        {
            // Each run advances the engine one frame of the given length, 1/60 s unless another
            // length is passed.
            for (int i = 0; i < count; i++) EngineHost.RunFrame(seconds);
        }
    }
}
