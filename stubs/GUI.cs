// A stand-in for the Unity engine, which is not on these machines: immediate-mode GUI that records
// the controls drawn each frame as lines of text, and answers the clicks and entries the host queues.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        internal static readonly List<string> controls = new List<string>();
        internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        internal static string click;
        internal static int fields;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle box = new GUIStyle();
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;

        public GUIStyle()
        {
        }

        /// <summary>
        /// This copy keeps only the text colour, background and font size, while Unity's copy
        /// constructor copies every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            this.normal.textColor = other.normal.textColor;
            this.normal.background = other.normal.background;
            this.fontSize = other.fontSize;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUILayoutOption
    {
    }

    /// <summary>
    /// Records each control as a line; a control that shows the queued click answers it
    /// </summary>
    public static class GUILayout
    {
        public static void Label(string text)
        {
            Control("label", text);
        }

        public static void Label(Texture image)
        {
            Control("label", image?.name);
        }

        public static bool Button(string text)
        {
            return Control("button", text);
        }

        public static bool Button(string text, GUIStyle style)
        {
            return Control("button", text, style);
        }

        public static bool Button(Texture image, GUIStyle style)
        {
            return Control("button", image.name, style);
        }

        public static bool Toggle(bool value, string text)
        {
            return Control("toggle", text, null, (value ? "[x] " : "[ ] ") + text) != value;
        }

        public static int SelectionGrid(int selected, string[] texts, int xCount)
        {
            GUI.controls.Add("grid: " + string.Join(" ", texts.Select((t, i) => i == selected ? $"[{t}]" : t)));
            var index = Array.IndexOf(texts, GUI.click);
            if (index < 0)
            {
                return selected;
            }

            GUI.click = null;
            return index;
        }

        public static string TextField(string text)
        {
            var field = ++GUI.fields;
            GUI.controls.Add($"field {field}: {text}");
            return GUI.typed.TryGetValue(field, out var entry) ? entry : text;
        }

        public static void Box(Texture image)
        {
            Control("box", image?.name);
        }

        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            Control("box", text, style);
        }

        /// <summary>
        /// The width is dropped here: this stub returns an empty option, while Unity's
        /// GUILayout.Width returns one that fixes the control's width.
        /// </summary>
        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        /// <summary>
        /// This body is empty, so areas lay nothing out; Unity's BeginArea confines the controls
        /// inside it to screenRect.
        /// </summary>
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical()
        {
        }

        public static void EndVertical()
        {
        }

        public static void FlexibleSpace()
        {
        }

        private static bool Control(string kind, string text, GUIStyle style = null, string shown = null)
        {
            var color = style != null && style.normal.textColor.a > 0 ? $" ({Engine.Name(style.normal.textColor)})" : string.Empty;
            GUI.controls.Add($"{kind}: {shown ?? text}{color}");
            if (GUI.click != text)
            {
                return false;
            }

            GUI.click = null;
            return true;
        }
    }
}
