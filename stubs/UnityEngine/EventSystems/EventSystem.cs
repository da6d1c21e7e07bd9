// Stand-in for the engine's UI EventSystem and its event data. It keeps which object is selected:
// SetSelectedGameObject sends OnDeselect to the old selection's enabled IDeselectHandler components
// and OnSelect to the new one's ISelectHandler components. The last EventSystem enabled is current.
using System;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_Current;
        GameObject m_Selected;

        public static EventSystem current { get { return s_Current; } set { s_Current = value; } }
        public GameObject currentSelectedGameObject { get { return m_Selected; } }

        protected virtual void OnEnable() { s_Current = this; }
        protected virtual void OnDisable() { if (s_Current == this) s_Current = null; }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selected == m_Selected) return;
            GameObject old = m_Selected;
            m_Selected = selected;
            Send<IDeselectHandler>(old, h => h.OnDeselect(pointer));
            Send<ISelectHandler>(selected, h => h.OnSelect(pointer));
        }

        static void Send<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
        {
            if (target == null) return;
            foreach (T handler in target.GetComponents<T>())
                if (!(handler is Behaviour b) || b.isActiveAndEnabled) call(handler);
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
