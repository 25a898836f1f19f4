// Stand-in for the engine's UnityEngine.UI.Button: its onClick listeners run when the player clicks it
// (Host.Click).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }

        /// <summary>
        /// Unity's UnityEvent also offers RemoveListener and inspector-set listeners; this event
        /// has neither.
        /// </summary>
        public class ButtonClickedEvent
        {
            private List<UnityAction> m_Listeners = new List<UnityAction>();

            public void AddListener(UnityAction call)
            {
                m_Listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (UnityAction call in m_Listeners.ToArray())
                {
                    call();
                }
            }
        }
    }
}
