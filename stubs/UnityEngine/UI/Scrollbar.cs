// Stands in for the engine's UI Scrollbar: handle size and position, each between 0 and 1.
using System;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float m_Size = 0.2f;
        private float m_Value;

        public float size
        {
            get { return m_Size; }
            set { m_Size = Math.Clamp(value, 0f, 1f); }
        }

        public float value
        {
            get { return m_Value; }
            set { m_Value = Math.Clamp(value, 0f, 1f); }
        }
    }
}
