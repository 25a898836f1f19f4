// Stand-in for the engine's asset types that only hold state here: Sprite, Material, Shader and
// Font.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.m_Texture = texture;
            sprite.m_Rect = rect;
            sprite.m_Pivot = pivot;
            if (texture != null)
            {
                sprite.name = texture.name;
            }
            return sprite;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        internal Shader()
        {
        }

        public static Shader Find(string name)
        {
            Shader shader;
            // Any name gets a shader, made and cached on first request. Unity's Shader.Find
            // returns null for an unknown name.
            if (!s_Shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        internal Material()
        {
            color = Color.white;
        }

        public Material(Shader shader) : this()
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }

        public Color color { get; set; }

        public Texture mainTexture { get; set; }
    }

    public class Font : Object
    {
        public Font()
        {
        }
    }
}
