// Stands in for the engine's asset types (Sprite, Texture, Texture2D, MovieTexture, Material, Mesh, AudioClip,
// ScriptableObject, GUISkin): plain holders; nothing is drawn or played.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    // Pixels are kept in memory, row by row from the bottom-left corner.
    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y)
        {
            x = Math.Max(0, Math.Min(width - 1, x));
            y = Math.Max(0, Math.Min(height - 1, y));
            return m_Pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < width && y >= 0 && y < height)
                m_Pixels[y * width + x] = color;
        }

        public Color[] GetPixels()
        {
            return (Color[])m_Pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_Pixels.Length)
                throw new UnityException("SetPixels: the number of pixels does not match the texture's size.");
            Array.Copy(colors, m_Pixels, colors.Length);
        }

        public void Apply()
        {
        }
    }

    public class MovieTexture : Texture
    {
        public AudioClip audioClip { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
        }
    }

    public class Material : Object
    {
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];

        // Reading or writing vertices copies the array, as the engine does.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public void RecalculateNormals()
        {
        }

        public void RecalculateBounds()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class GUISkin : ScriptableObject
    {
    }
}
