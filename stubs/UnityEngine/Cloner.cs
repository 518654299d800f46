// Stand-in for Unity's engine: what Instantiate does. It clones a whole hierarchy, copies each
// component's serialized fields (all fields of the engine's own components), copies arrays and
// lists, and points references inside the hierarchy at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            UnityPlayer.hold++;
            try
            {
                clone = Copy(source, null, map);
                foreach (var pair in map.Where(p => !(p.Key is GameObject) && !(p.Key is Transform)))
                    CopyFields(pair.Key, pair.Value, map);
            }
            finally { UnityPlayer.hold--; }
            clone.name = source.name + "(Clone)";
            clone.transform.position = position ?? source.transform.position;
            UnityPlayer.Refresh(clone);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            // Only local position and scale are copied; Unity's Instantiate also gives each clone
            // its source's local rotation.
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
                        f.SetValue(to, Value(f.GetValue(from), map));
            }
        }

        static object Value(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object clone) ? clone : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Value(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Value(item, map));
                    return copy;
                case UnityEventBase e:
                    var ev = (UnityEventBase)Activator.CreateInstance(value.GetType());
                    // Listeners added at run time carry over to the clone here, while Unity's
                    // Instantiate copies only the listeners saved with the object.
                    ev.listeners.AddRange(e.listeners);
                    return ev;
                // Any other reference, such as a plain serializable class instance, is shared with
                // the clone; Unity gives the clone its own copy.
                default:
                    return value;
            }
        }
    }
}
