// Stands in for the engine's UI Toggle: isOn raises onValueChanged when it changes, a left click flips it, a group keeps one on.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        private bool m_IsOn;
        private ToggleGroup m_Group;

        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                    m_Group.UnregisterToggle(this);
                m_Group = value;
                if (m_Group != null && isActiveAndEnabled)
                    JoinGroup();
            }
        }

        private void JoinGroup()
        {
            m_Group.RegisterToggle(this);
            if (m_IsOn)
                m_Group.NotifyToggleOn(this);
        }

        /// <summary>
        /// In Unity a refused switch-off still raises onValueChanged with true and fades the toggle
        /// graphic; this stub then returns with no event and has no graphic.
        /// </summary>
        private void Set(bool value)
        {
            if (m_IsOn == value)
                return;
            // In an active group that allows no switch-off, the last toggle on stays on.
            if (!value && m_Group != null && isActiveAndEnabled && !m_Group.allowSwitchOff && !m_Group.AnyTogglesOn(this))
                return;
            m_IsOn = value;
            if (m_IsOn && m_Group != null && isActiveAndEnabled)
                m_Group.NotifyToggleOn(this);
            onValueChanged.Invoke(m_IsOn);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Group != null)
                JoinGroup();
        }

        protected override void OnDisable()
        {
            if (m_Group != null)
                m_Group.UnregisterToggle(this);
            base.OnDisable();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !interactable || !isActiveAndEnabled)
                return;
            isOn = !isOn;
        }
    }
}
