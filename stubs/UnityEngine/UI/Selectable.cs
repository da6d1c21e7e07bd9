// Stand-in for the engine's selectable UI controls (UnityEngine.UI Selectable, Button, Dropdown).
// Nothing is drawn: Select hands the selection to EventSystem.current, a Button's submit runs its
// onClick listeners, a Dropdown keeps its options and value and tells its listeners of a change.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es != null) es.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A press: runs onClick while the button is active and enabled.</summary>
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (isActiveAndEnabled) onClick.Invoke();
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int m_Value;

        /// <summary>The chosen option's index, kept within the options; a change is sent to onValueChanged.</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = System.Math.Max(0, System.Math.Min(value, options.Count - 1));
                if (options.Count == 0 || v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
