// Stand-in for Unity's GameObject (engine stand-in; see README).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent, isAsset;
        private bool m_Active = true;
        private readonly Transform m_Transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            EngineHost.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool inScene { get { return !destroyed && !m_Transform.root.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            EngineHost.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the components that [RequireComponent] names first; wakes it at once in a running scene.</summary>
        public Component AddComponent(Type type)
        {
            // Only the first type a RequireComponent names is added here; Unity also adds its
            // second and third.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineHost.RefreshComponent(c);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        /// <summary>Calls the method on every MonoBehaviour of this active object, with the value or without it.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                EngineHost.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>An active object of the scene by name; "a/b" names b whose parent is a.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }

        public override string ToString() { return name; }
    }
}
