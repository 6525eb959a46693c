// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine stand-in; see README).
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Lifecycle messages, coroutines and Invoke timers are run by EngineHost; unlike Unity, there
    /// is no StopCoroutine, StopAllCoroutines or CancelInvoke, so scripts have no call here to
    /// cancel a started coroutine or timer.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken, enableSent, started;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }

        /// <summary>The engine's own per-frame work of a stand-in component (particles, sound).</summary>
        internal virtual void Tick(float deltaTime) { }

        public override string ToString() { return GetType().Name; }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                EngineHost.RefreshComponent(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine); }

        public void Invoke(string methodName, float time) { EngineHost.AddTimer(this, methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.AddTimer(this, methodName, time, repeatRate);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int readyFrame;
        internal double readyTime;
        internal bool done;
    }
}
