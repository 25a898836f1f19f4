// Stand-in for the engine's Resources: Load gives a blank placeholder of the asked kind where
// 002_Vuforia/Resources holds that path (any extension), a prefab the player registered, or null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Unlike the engine, Load makes blank placeholders from files under 002_Vuforia/Resources.
    /// Without a type, the kind comes from the extension, so only .png, .guiskin and .ttf files
    /// give an object. A GameObject, Component or abstract kind gives null unless the path is a
    /// registered prefab.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab;
            if (s_Prefabs.TryGetValue(path, out prefab) && (systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(GameObject))))
            {
                return prefab;
            }
            string file = FindFile(path);
            if (file == null)
            {
                return null;
            }
            Type kind = systemTypeInstance ?? KindOf(Path.GetExtension(file));
            if (kind == null || kind == typeof(Object) || kind == typeof(GameObject))
            {
                return null;
            }
            Object placeholder = Make(kind, file);
            if (placeholder != null)
            {
                placeholder.name = Path.GetFileNameWithoutExtension(file);
            }
            return placeholder;
        }

        private static string FindFile(string path)
        {
            string full = Path.Combine(Host.ProjectRoot, "002_Vuforia", "Resources", path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string name = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(f) == name)
                {
                    return f;
                }
            }
            return null;
        }

        private static Type KindOf(string extension)
        {
            switch (extension.ToLowerInvariant())
            {
                case ".png":
                    return typeof(Texture2D);
                case ".guiskin":
                    return typeof(GUISkin);
                case ".ttf":
                    return typeof(Font);
            }
            return null;
        }

        private static Object Make(Type kind, string file)
        {
            if (kind == typeof(Texture2D) || kind == typeof(Texture))
            {
                return LoadTexture(file);
            }
            if (kind == typeof(Sprite))
            {
                Texture2D tex = LoadTexture(file);
                return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            if (!typeof(Object).IsAssignableFrom(kind) || kind.IsAbstract || typeof(Component).IsAssignableFrom(kind))
            {
                return null;
            }
            return (Object)Activator.CreateInstance(kind, true);
        }

        private static Texture2D LoadTexture(string file)
        {
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(File.ReadAllBytes(file));
            return tex;
        }
    }
}
