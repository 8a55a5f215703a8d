// Stand-in for the engine's player loop: the object registry, lifecycle callbacks, coroutines, destruction and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every GameObject in a registry and drives them one frame per RunFrame. Each frame
    /// calls Start on behaviours not yet started and runs fixed steps out of the accumulated delta
    /// time. It then calls Update, resumes coroutines whose wait is over, calls LateUpdate and
    /// resumes those waiting on WaitForEndOfFrame, before queued destroys, scene loads and the
    /// input frame end. Lifecycle messages are found by name through reflection and cached per
    /// type; exceptions they throw are logged and kept in Exceptions, not rethrown. A coroutine is
    /// a stack of enumerators, stepped until it yields something other than a nested enumerator,
    /// which becomes its wait.
    /// </summary>
    internal static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static float fixedAccumulator;

        internal static readonly List<Exception> Exceptions = new List<Exception>();

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed) yield return go;
            }
        }

        internal static IEnumerable<T> FindAll<T>() where T : Object
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (T c in go.GetComponents<T>()) yield return c;
            }
        }

        // Callbacks

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        internal static void Invoke(object target, string name, object argument = null)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null) return;
            object[] args = method.GetParameters().Length == 1 ? new[] { argument } : null;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Invoke(b, "Awake");
            }
            if (b.enabled && !b.onEnabled) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.onEnabled = true;
            Invoke(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.onEnabled) return;
            b.onEnabled = false;
            Invoke(b, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
            {
                if (b.gameObject.activeInHierarchy && !b.destroyed) Wake(b);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
            {
                if (!b.gameObject.activeInHierarchy) continue;
                Disable(b);
                StopCoroutines(b as MonoBehaviour, c => true);
            }
        }

        // Frame

        static List<Behaviour> Running()
        {
            return new List<Behaviour>(FindAll<Behaviour>());
        }

        static void Call(string name, bool startedOnly)
        {
            foreach (Behaviour b in Running())
            {
                if (b.destroyed || !b.isActiveAndEnabled || (startedOnly && !b.started)) continue;
                Invoke(b, name);
            }
        }

        static void RunStarts()
        {
            foreach (Behaviour b in Running())
            {
                if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                b.started = true;
                Invoke(b, "Start");
            }
        }

        internal static void RunFrame(float seconds)
        {
            Time.BeginFrame(seconds);
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                // Physics is simulated before FixedUpdate here, whereas Unity calls FixedUpdate
                // first and then steps physics, so a force applied in FixedUpdate only takes
                // effect in the following step.
                Physics.Simulate(Time.fixedDeltaTime);
                Call("FixedUpdate", true);
                Time.inFixedStep = false;
            }
            Call("Update", true);
            ResumeCoroutines(false);
            Call("LateUpdate", true);
            ResumeCoroutines(true);
            RunDestroys();
            SceneManager.ProcessLoads();
            Input.EndFrame();
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            if (owner == null) return;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (ReferenceEquals(c.owner, owner) && match(c)) c.stopped = true;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object wait = c.waitingOn;
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.yieldFrame == Time.frameCount) return false;
            switch (wait)
            {
                case WaitForSeconds _:
                    return Time.time >= c.resumeAt;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                default:
                    return true;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.stopped || c.done || c.owner.destroyed) continue;
                if (Ready(c, endOfFrame)) Step(c);
            }
            coroutines.RemoveAll(c => c.stopped || c.done || c.owner.destroyed);
        }

        static void Step(Coroutine c)
        {
            while (!c.stopped)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    c.done = true;
                    Report(e);
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = current;
                c.yieldFrame = Time.frameCount;
                if (current is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
                if (current is WaitForSecondsRealtime realtime) realtime.Begin();
                return;
            }
        }

        // Destruction

        internal static void ScheduleDestroy(Object obj)
        {
            pendingDestroys.Add(obj);
        }

        static void RunDestroys()
        {
            Object[] pending = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (Object obj in pending)
            {
                if (obj) DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                // Destroying a Transform does nothing and logs nothing here, whereas Unity logs an
                // error saying the Transform can't be destroyed.
                if (component is Transform) return;
                DestroyComponent(component, component.gameObject.activeInHierarchy);
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is Behaviour b)
            {
                if (active) Disable(b);
                StopCoroutines(b as MonoBehaviour, x => true);
                if (b.awoken) Invoke(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            Exceptions.Clear();
            fixedAccumulator = 0f;
        }

        internal static void UnloadScene(string scene)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (go.transform.parent == null && go.scene.name == scene) DestroyNow(go);
            }
        }

        // Cloning

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = CloneHierarchy(source, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) Serializer.CopyFields(c, pair.Value, map, c.GetType().Assembly == typeof(Engine).Assembly);
            }
            if (clone.activeInHierarchy) Activate(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name);
            map[source] = clone;
            clone.tag = source.tag;
            clone.layer = source.layer;
            if (!source.activeSelf) clone.SetActiveSilently(false);
            Transform st = source.transform;
            Transform ct = st is RectTransform ? clone.EnsureRectTransform() : clone.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            if (st is RectTransform sr)
            {
                var cr = (RectTransform)ct;
                cr.anchoredPosition = sr.anchoredPosition;
                cr.sizeDelta = sr.sizeDelta;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledSilently(b.enabled);
                map[c] = clone.AddClonedComponent(copy);
            }
            foreach (Transform child in st.children)
            {
                GameObject childClone = CloneHierarchy(child.gameObject, map);
                childClone.transform.SetParent(ct, false);
            }
            return clone;
        }
    }
}
