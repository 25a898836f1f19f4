/*
 * The scenes, built as the scene files would build them: each registers a name (and a build index
 * where the code loads it by index) and a builder that makes its objects, adds the scripts and
 * fills the inspector fields and button handlers. The shared building helpers live here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void RegisterAll()
    {
        RegisterMenuScenes();
        RegisterContentScenes();
        RegisterArScenes();
        RegisterFacebookScenes();
    }

    /// <summary>An object with the given scripts; fields are filled before the first frame, as a scene's are.</summary>
    static GameObject Make(string name, params Type[] scripts)
    {
        GameObject go = new GameObject(name);
        foreach (Type script in scripts)
        {
            go.AddComponent(script);
        }
        return go;
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>A blank texture of the given size, as the scene's art would give.</summary>
    static Texture2D Art(string name, int width, int height)
    {
        Texture2D texture = new Texture2D(width, height);
        texture.name = name;
        return texture;
    }

    /// <summary>A GUITexture object at a viewport position, its inset centred on that point.</summary>
    static GUITexture TextureObject(string name, float viewportX, float viewportY)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(viewportX, viewportY, 0);
        GUITexture guiTexture = go.AddComponent<GUITexture>();
        guiTexture.texture = Art(name, 200, 80);
        guiTexture.pixelInset = new Rect(-100, -40, 200, 80);
        return guiTexture;
    }

    /// <summary>The UI root that screens and the loading overlay look up by name.</summary>
    static GameObject Canvas()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<CanvasScaler>();
        return canvas;
    }

    /// <summary>A UI button under the parent with a label, wired to the handler its name tells.</summary>
    static Button UIButton(GameObject parent, string name, Action onClick)
    {
        GameObject go = Panel(parent, name);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(() => onClick());
        UIText(go, name + "Label", name);
        return button;
    }

    static Text UIText(GameObject parent, string name, string text)
    {
        Text label = Panel(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image UIImage(GameObject parent, string name)
    {
        return Panel(parent, name).AddComponent<Image>();
    }

    /// <summary>A UI object under the parent.</summary>
    static GameObject Panel(GameObject parent, string name)
    {
        GameObject panel = new GameObject(name);
        panel.AddComponent<RectTransform>();
        panel.transform.SetParent(parent.transform);
        return panel;
    }
}
