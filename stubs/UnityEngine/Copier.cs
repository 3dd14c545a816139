// Stand-in for the Unity engine's serializer, as far as Instantiate and AddComponent use it:
// serialized fields are the public ones and the private ones marked [SerializeField].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Copier
    {
        static readonly Type[] s_values = { typeof(string), typeof(Vector2), typeof(Vector3), typeof(Quaternion), typeof(Rect), typeof(Color), typeof(Color32) };

        static bool Serializable(Type t)
        {
            // Fields of any other type, such as a class or struct marked [Serializable], are
            // neither copied by Instantiate nor filled by AddComponent in this stub, unlike Unity,
            // which serializes them as well.
            return t.IsPrimitive || t.IsEnum || Array.IndexOf(s_values, t) >= 0 || typeof(Object).IsAssignableFrom(t);
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    Type ft = f.FieldType;
                    if (Serializable(ft) || (ft.IsArray && Serializable(ft.GetElementType())) || (IsList(ft) && Serializable(ft.GetGenericArguments()[0])))
                        yield return f;
                }
        }

        /// <summary>Fills null strings, arrays and lists with empty ones, as the serializer does.</summary>
        internal static void FillEmpty(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (IsList(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        /// <summary>Copies a GameObject, or a component's GameObject, with its children and components.</summary>
        internal static Object Copy(Object original)
        {
            // Any Object that is neither a GameObject nor a Component fails this cast, unlike
            // Unity, where Instantiate also copies assets such as a ScriptableObject.
            GameObject root = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> sources = new List<Component>();
            bool loading = Engine.loading;
            Engine.loading = true;
            GameObject copy = CopyTree(root.transform, null, map, sources);
            copy.name = root.name + "(Clone)";
            foreach (Component src in sources)
            {
                Component dst = (Component)map[src];
                foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Map(f.GetValue(src), map));
            }
            Engine.loading = loading;
            Engine.Refresh(copy);
            return map[original];
        }

        static GameObject CopyTree(Transform src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject go = new GameObject(src.name);
            go.SetActive(src.gameObject.activeSelf);
            go.transform.SetParent(parent, false);
            map[src.gameObject] = go;
            foreach (Component c in src.gameObject.components)
            {
                Component d = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    d.gameObject = go;
                    go.components.Add(d);
                }
                map[c] = d;
                sources.Add(c);
            }
            foreach (Transform child in src.children) CopyTree(child, go.transform, map, sources);
            return go;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            Array a = value as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
                return n;
            }
            IList l = value as IList;
            if (l != null)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in l) n.Add(Map(e, map));
                return n;
            }
            return value;
        }
    }
}
