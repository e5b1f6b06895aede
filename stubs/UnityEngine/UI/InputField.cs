// Stands in for the engine's UI InputField: holds its text (cut to characterLimit), caret and content type, raises
// onValueChanged when the text changes; onEndEdit and onValidateInput are raised by whoever types into it.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds text, caret and selection; unlike Unity, setting text never runs onValidateInput,
    /// contentType changes nothing, and ActivateInputField acts at once rather than on the next
    /// update.
    /// </summary>
    public class InputField : Selectable, IPointerClickHandler
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        /// <summary>
        /// Unity's ContentType has more members in another order, so these names stand for other
        /// numbers there.
        /// </summary>
        public enum ContentType
        {
            Standard,
            Alphanumeric,
            Password
        }

        private string m_Text = "";
        private int m_CaretPosition;
        private int m_SelectionAnchorPosition;

        public UnityEvent<string> onValueChanged { get; set; } = new UnityEvent<string>();

        public UnityEvent<string> onEndEdit { get; set; } = new UnityEvent<string>();

        public OnValidateInput onValidateInput { get; set; }

        public int characterLimit { get; set; }

        public ContentType contentType { get; set; }

        public Color selectionColor { get; set; }

        public string text
        {
            get { return m_Text; }
            set
            {
                string s = value ?? "";
                if (characterLimit > 0 && s.Length > characterLimit)
                    s = s.Substring(0, characterLimit);
                if (s == m_Text)
                    return;
                m_Text = s;
                m_CaretPosition = Math.Min(m_CaretPosition, s.Length);
                m_SelectionAnchorPosition = Math.Min(m_SelectionAnchorPosition, s.Length);
                onValueChanged.Invoke(m_Text);
            }
        }

        public int caretPosition
        {
            get { return m_CaretPosition; }
            set { m_CaretPosition = Math.Clamp(value, 0, m_Text.Length); }
        }

        public int selectionAnchorPosition
        {
            get { return m_SelectionAnchorPosition; }
            set { m_SelectionAnchorPosition = Math.Clamp(value, 0, m_Text.Length); }
        }

        // Selects the field and puts the caret after its text.
        public void ActivateInputField()
        {
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != gameObject)
                EventSystem.current.SetSelectedGameObject(gameObject);
            m_CaretPosition = m_SelectionAnchorPosition = m_Text.Length;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && interactable && isActiveAndEnabled)
                ActivateInputField();
        }
    }
}
