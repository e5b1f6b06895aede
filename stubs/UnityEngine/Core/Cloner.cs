// Stands in for the engine's object copying behind Instantiate: the whole hierarchy with every component
// and field value, references into the original hierarchy pointing into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // A field value that must be copied in its own way when its component is instantiated
    // (map turns an object of the original hierarchy into its copy; other values come back unchanged).
    public interface IInstantiateCopy
    {
        object CopyForInstance(Func<object, object> map);
    }

    internal static class Cloner
    {
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
            if (srcRoot == null)
            {
                Object copy = original.CloneRaw();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> made = new List<Component>();
            GameObject root = CopyTree(srcRoot, map, made);
            root.name = srcRoot.name + "(Clone)";
            Func<object, object> mapper = o => o != null && map.TryGetValue(o, out object c) ? c : o;
            foreach (Component c in made)
                Remap(c, mapper);

            Transform t = root.transform;
            if (parent != null)
                t.SetParent(parent, false);
            else
            {
                t.localPosition = placed ? position : srcRoot.transform.position;
                t.localRotation = placed ? rotation : srcRoot.transform.rotation;
            }
            if (!Runner.Deferring && root.activeInHierarchy)
                Runner.ActivateTree(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Component> made)
        {
            GameObject go = new GameObject(src.name, false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            foreach (Component c in src.m_Components)
            {
                // MemberwiseClone carries over every field, private and non-serialized ones
                // included, whereas Unity copies only serialized fields and leaves the rest at the
                // values a fresh instance gets.
                Component k = (Component)c.CloneRaw();
                Transform kt = k as Transform;
                if (kt != null)
                {
                    kt.m_Parent = null;
                    kt.m_Children = new List<Transform>();
                }
                MonoBehaviour mb = k as MonoBehaviour;
                if (mb != null)
                {
                    mb.m_Awoken = mb.m_Live = mb.m_Started = false;
                    Runner.RegisterBehaviour(mb);
                }
                go.Attach(k);
                map[c] = k;
                made.Add(k);
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CopyTree(child.gameObject, map, made);
                cc.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        // Core's own bookkeeping fields are set by CopyTree; every other field is remapped.
        static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(RectTransform);
        }

        // The fields to remap: references, and structs that hold references (their own fields remapped).
        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (s_Fields.TryGetValue(type, out list))
                return list;
            list = new List<FieldInfo>();
            s_Fields[type] = list;
            for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (!ft.IsValueType ? ft != typeof(string) : !ft.IsPrimitive && !ft.IsEnum && ft != type && Fields(ft).Count > 0)
                        list.Add(f);
                }
            return list;
        }

        static void Remap(object target, Func<object, object> map)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                object v = f.GetValue(target);
                if (v == null)
                    continue;
                object n = v;
                if (f.FieldType.IsValueType)
                    Remap(n, map);
                else
                    n = CopyValue(v, map);
                if (!ReferenceEquals(n, v) || f.FieldType.IsValueType)
                    f.SetValue(target, n);
            }
        }

        static object CopyValue(object v, Func<object, object> map)
        {
            if (v is Object)
                return map(v);
            if (v is IInstantiateCopy)
                return ((IInstantiateCopy)v).CopyForInstance(map);
            Array a = v as Array;
            if (a != null)
            {
                Array copy = (Array)a.Clone();
                if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(map(copy.GetValue(i)), i);
                return copy;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v)
                    list.Add(e == null || e.GetType().IsValueType ? e : map(e));
                return list;
            }
            // Plain class objects, dictionaries and other values not handled above stay shared
            // with the original here, while Unity gives the copy its own instances of serializable
            // class fields.
            return v;
        }
    }
}
