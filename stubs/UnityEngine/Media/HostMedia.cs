// Stand-in engine's player-side API, the media part: clicking GUI and UI buttons, and listing what the
// screen shows.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        // Clicks the button named by text: a GUI.Button of that text (or style name when its text is empty)
        // during the next frame's OnGUI, else an active, enabled UI Button whose object name or child
        // Text equals text. Returns whether anything was clicked.
        public static bool Click(string text)
        {
            GUI.s_PendingClick = text;
            GUI.s_ClickTaken = false;
            try
            {
                RunFrames(1);
            }
            finally
            {
                GUI.s_PendingClick = null;
            }
            if (GUI.s_ClickTaken)
            {
                return true;
            }
            foreach (Button button in (Button[])Object.FindObjectsOfType(typeof(Button)))
            {
                if (!button.enabled || !Names(button, text))
                {
                    continue;
                }
                try
                {
                    button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    PrintException(e);
                }
                return true;
            }
            return false;
        }

        // What the last OnGUI pass drew, then the active UI texts and buttons, the shown GUITextures and the
        // shader of each shown renderer's material.
        public static IEnumerable<string> ScreenLines()
        {
            List<string> lines = new List<string>(GUI.Internal_LastScreen());
            foreach (Text text in (Text[])Object.FindObjectsOfType(typeof(Text)))
            {
                if (text.enabled)
                {
                    lines.Add("Text: " + text.text.Replace("\r", "").Replace('\n', ' '));
                }
            }
            foreach (Button button in (Button[])Object.FindObjectsOfType(typeof(Button)))
            {
                if (button.enabled)
                {
                    lines.Add("UIButton: " + button.gameObject.name);
                }
            }
            foreach (GUITexture guiTexture in (GUITexture[])Object.FindObjectsOfType(typeof(GUITexture)))
            {
                if (guiTexture.enabled && guiTexture.texture != null)
                {
                    lines.Add("GUITexture: " + guiTexture.gameObject.name);
                }
            }
            foreach (Renderer renderer in (Renderer[])Object.FindObjectsOfType(typeof(Renderer)))
            {
                if (renderer.enabled && renderer.sharedMaterial != null && renderer.sharedMaterial.shader != null)
                {
                    lines.Add("Renderer: " + renderer.gameObject.name + " " + renderer.sharedMaterial.shader.name);
                }
            }
            return lines;
        }

        private static bool Names(Button button, string text)
        {
            if (button.gameObject.name == text)
            {
                return true;
            }
            foreach (Text label in button.GetComponentsInChildren<Text>())
            {
                if (label.text == text)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
