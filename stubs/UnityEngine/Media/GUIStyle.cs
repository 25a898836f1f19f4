// Stand-in for the engine's immediate-mode GUI styling: GUIStyle, GUIStyleState, GUISkin (named styles),
// GUIContent. Text sizes are estimated from the font size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background { get; set; }

        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        // The size used when fontSize is 0 (the font's own size).
        private const int DefaultFontSize = 16;

        public GUIStyle()
        {
            name = "";
            normal = new GUIStyleState();
            normal.textColor = Color.black;
        }

        public string name { get; set; }

        public GUIStyleState normal { get; set; }

        public int fontSize { get; set; }

        public float lineHeight
        {
            get { return (float)Math.Round(EffectiveFontSize * 1.15f); }
        }

        // Estimated size: half the font size per character of the longest line, one line height per line.
        public Vector2 CalcSize(GUIContent content)
        {
            string text = content != null && content.text != null ? content.text : "";
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.Length);
            }
            return new Vector2(longest * EffectiveFontSize * 0.5f, lines.Length * lineHeight);
        }

        private int EffectiveFontSize
        {
            get { return fontSize > 0 ? fontSize : DefaultFontSize; }
        }
    }

    public class GUIContent
    {
        public GUIContent()
        {
            text = "";
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; set; }
    }

    public class GUISkin : Object
    {
        private GUIStyle[] m_CustomStyles = new GUIStyle[0];

        public GUISkin()
        {
            button = NewStyle("button");
            label = NewStyle("label");
            window = NewStyle("window");
        }

        public GUIStyle button { get; set; }

        public GUIStyle label { get; set; }

        public GUIStyle window { get; set; }

        // The named style. A placeholder skin holds no styles of its own, so a missing name gets a new style
        // with a blank background, kept in customStyles.
        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle found = FindStyle(styleName);
            if (found == null)
            {
                found = NewStyle(styleName);
                List<GUIStyle> styles = new List<GUIStyle>(m_CustomStyles);
                styles.Add(found);
                m_CustomStyles = styles.ToArray();
            }
            return found;
        }

        private GUIStyle FindStyle(string styleName)
        {
            foreach (GUIStyle style in new GUIStyle[] { button, label, window })
            {
                if (style != null && string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase))
                {
                    return style;
                }
            }
            foreach (GUIStyle style in m_CustomStyles)
            {
                if (style != null && string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase))
                {
                    return style;
                }
            }
            return null;
        }

        private static GUIStyle NewStyle(string styleName)
        {
            GUIStyle style = new GUIStyle();
            style.name = styleName;
            style.normal.background = new Texture2D(1, 1);
            style.normal.background.name = styleName;
            style.normal.textColor = Color.white;
            return style;
        }
    }
}
