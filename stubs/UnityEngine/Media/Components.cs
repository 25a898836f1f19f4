// Stand-in for the engine's render, physics-shape, audio and GUITexture components: no renderer, physics or
// audio engine here, so they keep their state (a renderer prints when it is shown or hidden, audio prints
// what it is told).
namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_Materials = new Material[0];

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value != m_Enabled)
                {
                    Host.Print("Renderer " + (value ? "on " : "off ") + name);
                }
                m_Enabled = value;
            }
        }

        public Material material
        {
            // Returns the shared material itself and makes a blank one only when none is set.
            // Unity gives this renderer its own copy on first access.
            get
            {
                if (m_Materials.Length == 0 || m_Materials[0] == null)
                {
                    sharedMaterial = new Material();
                }
                return m_Materials[0];
            }
            set { sharedMaterial = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material[] materials
        {
            // Copies only the array, so the materials inside stay shared. Unity's materials
            // instantiates them.
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Host.Print("AudioSource Play " + name);
        }

        public void Stop()
        {
            Host.Print("AudioSource Stop " + name);
        }

        public void Pause()
        {
            Host.Print("AudioSource Pause " + name);
        }
    }

    public class GUITexture : Behaviour
    {
        public GUITexture()
        {
            color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        public Texture texture { get; set; }

        public Color color { get; set; }

        public Rect pixelInset { get; set; }

        // True when the screen position lies inside the texture's screen rectangle.
        public bool HitTest(Vector3 screenPosition)
        {
            return Internal_ScreenRect().Contains(screenPosition);
        }

        // The screen rectangle: pixelInset offset from the object's viewport position.
        internal Rect Internal_ScreenRect()
        {
            Vector3 p = transform != null ? transform.position : Vector3.zero;
            Rect inset = pixelInset;
            // Size comes from pixelInset alone; Unity also adds the transform's scale times the
            // screen size.
            return new Rect(p.x * Screen.width + inset.x, p.y * Screen.height + inset.y, inset.width, inset.height);
        }
    }
}
