// Stands in for the engine's Renderer, MeshRenderer, MeshFilter, ParticleSystem, ParticleSystemRenderer,
// Light and Canvas: they hold what the code sets; nothing is drawn and no particles are emitted.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                    m_Mesh = new Mesh();
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }

    public class ParticleSystem : Component
    {
        // No particles are ever emitted, so none is alive.
        public bool IsAlive(bool withChildren)
        {
            return false;
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh { get; set; }
    }

    public class Light : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }
}
