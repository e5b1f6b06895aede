// Stands in for the engine's EventSystem: the current one (the last enabled) and the selected object;
// changing the selection sends OnDeselect to the old object and OnSelect to the new one.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_Enabled = new List<EventSystem>();

        GameObject m_Selected;
        bool m_Selecting;

        public static EventSystem current
        {
            // Unity's current is the first enabled EventSystem and has a setter; in this stub
            // current is the most recently enabled one and cannot be set.
            get { return s_Enabled.Count > 0 ? s_Enabled[s_Enabled.Count - 1] : null; }
        }

        public GameObject firstSelectedGameObject { get; set; }

        public GameObject currentSelectedGameObject { get { return m_Selected; } }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        internal void SetSelectedGameObject(GameObject selected, BaseEventData data)
        {
            if (m_Selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            if (selected == m_Selected)
                return;
            m_Selecting = true;
            try
            {
                Pointer.Execute<IDeselectHandler>(m_Selected, h => h.OnDeselect(data));
                m_Selected = selected;
                Pointer.Execute<ISelectHandler>(m_Selected, h => h.OnSelect(data));
            }
            finally
            {
                m_Selecting = false;
            }
        }

        protected override void OnEnable()
        {
            s_Enabled.Add(this);
        }

        protected override void OnDisable()
        {
            s_Enabled.Remove(this);
        }

        internal static void ClearAll()
        {
            s_Enabled.Clear();
        }
    }
}
