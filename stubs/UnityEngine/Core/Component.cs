// Stand-in for the engine's Component and Behaviour: the link to the owning GameObject, component look-ups
// and the enabled flag that gates lifecycle messages.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NoCopy] internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject != null ? m_GameObject.transform : null; }
        }

        internal override string GetNameInternal()
        {
            return m_GameObject != null ? m_GameObject.name : base.GetNameInternal();
        }

        internal override void SetNameInternal(string value)
        {
            if (m_GameObject != null)
            {
                m_GameObject.name = value;
            }
            else
            {
                base.SetNameInternal(value);
            }
        }

        public T GetComponent<T>()
        {
            return m_GameObject != null ? m_GameObject.GetComponent<T>() : default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject != null ? m_GameObject.GetComponent(type) : null;
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject != null ? m_GameObject.GetComponentInChildren<T>() : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject != null ? m_GameObject.GetComponentsInChildren<T>(includeInactive) : new T[0];
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }
}
