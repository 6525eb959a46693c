// Stand-in for Unity's UnityEngine.Object (engine stand-in; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        internal static bool IsDead(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            if (IsDead(x) || IsDead(y)) return IsDead(x) && IsDead(y);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return !IsDead(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Gives the short type name, as in "Cube (GameObject)"; Unity writes the full one, "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineHost.Clone(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original, null, null); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>The object leaves at the end of the frame in which its delay has passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!IsDead(obj)) EngineHost.doomed.Add(new KeyValuePair<Object, double>(obj, EngineHost.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child's root is marked here with no message; Unity logs a warning when given an
            // object that is not a root.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Active objects of the scene only: no assets, nothing inactive.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components) if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }
    }
}
