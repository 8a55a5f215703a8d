// Stand-in for the engine's serializer: the defaults it gives serialized fields, and the field copy behind Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        static bool IsStub(Type t)
        {
            return t.Assembly == typeof(Serializer).Assembly;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields)) yield return f;
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && t.GetConstructor(Type.EmptyTypes) != null;
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static void FillDefaults(object target, int depth = 0)
        {
            if (depth > 7 || IsStub(target.GetType())) return;
            foreach (FieldInfo f in AllFields(target.GetType()))
            {
                if (!IsSerialized(f)) continue;
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value != null)
                {
                    if (IsSerializableClass(t)) FillDefaults(value, depth + 1);
                    continue;
                }
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    object created = Activator.CreateInstance(t);
                    FillDefaults(created, depth + 1);
                    f.SetValue(target, created);
                }
            }
        }

        internal static void CopyFields(object source, object target, Dictionary<object, object> map, bool allFields)
        {
            foreach (FieldInfo f in AllFields(source.GetType()))
            {
                if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (!allFields && !IsSerialized(f)) continue;
                f.SetValue(target, CopyValue(f.GetValue(source), map, allFields));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, bool allFields)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsValueType || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, allFields), i);
                return copy;
            }
            if (IsList(t))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map, allFields));
                return copy;
            }
            // Unity does not serialize dictionaries, so its Instantiate leaves such a field as the
            // clone's constructor sets it; here the clone gets a new dictionary holding the
            // source's entries.
            if (value is IDictionary dictionary) return Activator.CreateInstance(t, dictionary);
            if (IsSerializableClass(t))
            {
                object copy = Activator.CreateInstance(t);
                CopyFields(value, copy, map, allFields);
                return copy;
            }
            // For a field of a class Unity cannot serialize, Unity's Instantiate keeps the value
            // the clone's constructor gave it; here, when only serialized fields are copied, the
            // field becomes null.
            return allFields ? value : null;
        }
    }
}
