// Stands in for the engine's UI Image (sprite, fill amount) and RawImage (texture).
using System;

namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}
