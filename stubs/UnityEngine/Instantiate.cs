// Stand-in for the Unity engine (UnityEngine): Instantiate's copying, done by reflection the way
// Unity's serializer copies a prefab: engine types copy every field not marked [NonSerialized], game
// types their public fields; references into the copied hierarchy are remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject sourceRoot = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceRoot is null && sourceComponent is not null)
            {
                sourceRoot = sourceComponent.gameObject;
            }
            if (sourceRoot is null)
            {
                // An asset (sprite, clip, texture...): a shallow copy.
                Object asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(sourceRoot, map);
            root.name = sourceRoot.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (parent)
            {
                root.transform.SetParentCore(parent);
            }
            GameObject.AwakeHierarchy(root);
            return map[original];
        }

        // Makes the GameObjects and components (constructors run, no Awake yet).
        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_activeSelf = source.m_activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_components)
            {
                if (c.m_destroyed || c is Transform)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.m_children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParentCore(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!engineType)
                    {
                        // Unity's serializer skips readonly fields and delegates.
                        if (!f.IsPublic || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        {
                            continue;
                        }
                    }
                    f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
        }

        // Objects of the copied hierarchy become their copies, also inside arrays and lists (which are
        // copied); everything else stays as is.
        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object obj = value as Object;
            if (obj is not null)
            {
                Object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array arrayCopy = (Array)array.Clone();
                if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < arrayCopy.Length; i++)
                    {
                        arrayCopy.SetValue(Remap(arrayCopy.GetValue(i), map), i);
                    }
                }
                return arrayCopy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    listCopy.Add(Remap(item, map));
                }
                return listCopy;
            }
            // Unity copies instances of [Serializable] classes by value, and it gives a copy its
            // own default instance of types it can't serialize, such as Dictionary. Here any such
            // reference is shared, so the copy and the original point at the same object.
            return value;
        }
    }
}
