// Stand-in for the engine's game objects: components, activation, tags and layers, and the scene each belongs to.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Scene owningScene;
        bool activeSelfFlag = true;
        Transform ownTransform;

        /// <summary>
        /// Any string can be assigned as a tag here. Unity throws when the tag is not defined in
        /// its tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        /// <summary>
        /// Of the component types, only RectTransform is looked at, to choose the transform. All
        /// other listed types are ignored here, while Unity adds every listed component to the new
        /// object.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            owningScene = SceneManager.GetActiveScene();
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            ownTransform = rect ? new RectTransform() : new Transform();
            Attach(ownTransform);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Scene scene
        {
            get { return owningScene; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfFlag) return false;
                }
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool parentActive = ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy;
            if (!parentActive)
            {
                activeSelfFlag = value;
                return;
            }
            if (value)
            {
                activeSelfFlag = true;
                Engine.Activate(this);
            }
            else
            {
                Engine.Deactivate(this);
                activeSelfFlag = false;
            }
        }

        internal void SetActiveSilently(bool value)
        {
            activeSelfFlag = value;
        }

        public bool CompareTag(string otherTag)
        {
            return tag == otherTag;
        }

        void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        internal RectTransform EnsureRectTransform()
        {
            if (ownTransform is RectTransform rect) return rect;
            rect = new RectTransform();
            rect.owner = this;
            rect.CopyFrom(ownTransform);
            components[components.IndexOf(ownTransform)] = rect;
            ownTransform = rect;
            return rect;
        }

        internal void SetSceneRecursive(Scene target)
        {
            owningScene = target;
            foreach (Transform child in ownTransform.children) child.gameObject.SetSceneRecursive(target);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return EnsureRectTransform();
            var component = (Component)Activator.CreateInstance(type, true);
            Serializer.FillDefaults(component);
            Attach(component);
            if (component is Behaviour behaviour && activeInHierarchy) Engine.Wake(behaviour);
            return component;
        }

        internal Component AddClonedComponent(Component component)
        {
            Attach(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed) list.Add(found);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// A tag that is not defined gives null here. Unity throws for such a tag.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.activeInHierarchy && go.tag == tag) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        /// <summary>
        /// Only an object's whole name is matched here. Unity also accepts a path such as
        /// Parent/Child, which here finds nothing unless an active object bears that exact name.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.activeInHierarchy && go.name == name) return go;
            }
            return null;
        }
    }
}
