// Stand-in for the Unity engine (UnityEngine): Object, with Instantiate (deep copy), Destroy and DontDestroyOnLoad.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objName;

        public virtual string name { get => objName; set => objName = value; }

        // Like Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => IsNull(this) ? "null" : $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });

        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, 0f);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity only warns and ignores a non-root object; here the call marks the root of its
            // hierarchy instead.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only components are searched, so asking for GameObject finds nothing here, while
            // Unity can return one.
            foreach (var go in Engine.AllObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t) return t;
            return null;
        }
    }

    /// <summary>Deep copy of a GameObject tree for Instantiate.</summary>
    static class Cloner
    {
        public static Object Clone(Object original, Action<GameObject> place)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // Every instance field is copied, private ones included, except [NonSerialized]
                // and readonly ones; Unity's Instantiate of a non-GameObject object copies only
                // serialized fields.
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            using (Engine.DeferLifecycle())
            {
                root = CopyTree(srcGo, null, map);
                root.name = srcGo.name + "(Clone)";
                // A prefab is an inactive root object kept by reference: its copies come out active.
                if (srcGo.transform.parent == null && !srcGo.activeSelf) root.activeSelfFlag = true;
                foreach (var pair in map)
                    if (pair.Key is Component sc)
                        CopyFields(sc, (Component)pair.Value, map, false);
                place?.Invoke(root);
            }
            Engine.Activate(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.activeSelfFlag = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            var st = src.transform;
            go.transform.localPosition = st.localPosition;
            go.transform.localRotation = st.localRotation;
            go.transform.localScale = st.localScale;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in st.children.ToArray())
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map, bool all)
        {
            foreach (var f in Fields(src.GetType()))
            {
                if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                // Stand-in types keep their whole state; project scripts copy what Unity serializes.
                bool engineField = f.DeclaringType.Assembly == typeof(Object).Assembly;
                if (!all && !engineField && (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || !Serialized(f.FieldType))) continue;
                if (f.DeclaringType == typeof(Transform) || f.DeclaringType == typeof(GameObject)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        // Unity does not store delegates or dictionaries of scripts; the copy keeps its initial value.
        static bool Serialized(Type t) => !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case string _: return v;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Delegate d: return Redirect(d, map);
                // Every listener is copied, with targets inside the cloned tree pointed at their
                // copies; Unity copies only listeners wired in the Inspector, not ones added with
                // AddListener.
                case UnityEventBase e:
                    {
                        var copy = (UnityEventBase)Activator.CreateInstance(e.GetType(), true);
                        foreach (var l in e.listeners) copy.listeners.Add(Redirect(l, map));
                        return copy;
                    }
                case Array a:
                    {
                        var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                        return copy;
                    }
                case IDictionary dict:
                    {
                        var copy = (IDictionary)Activator.CreateInstance(v.GetType());
                        foreach (DictionaryEntry en in dict) copy[en.Key] = CopyValue(en.Value, map);
                        return copy;
                    }
                case IList list when v.GetType().IsGenericType:
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var item in list) copy.Add(CopyValue(item, map));
                        return copy;
                    }
            }
            // Serializable classes are stored by value, as Unity does.
            if (!v.GetType().IsValueType && (v.GetType().Attributes & TypeAttributes.Serializable) != 0 && v.GetType().Assembly != typeof(object).Assembly)
            {
                var copy = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, copy, map, true);
                return copy;
            }
            return v;
        }

        static Delegate Redirect(Delegate d, Dictionary<object, object> map)
        {
            if (d == null) return null;
            var parts = d.GetInvocationList();
            Delegate result = null;
            foreach (var p in parts)
            {
                var np = p.Target != null && map.TryGetValue(p.Target, out var t) ? Delegate.CreateDelegate(p.GetType(), t, p.Method) : p;
                result = Delegate.Combine(result, np);
            }
            return result;
        }
    }
}
