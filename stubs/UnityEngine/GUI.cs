// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIContent, GUIStyle, GUISkin): the
// Unity engine is not rebuilt here. Each frame keeps what was drawn, in order, so the host can
// print the screen; a click or slider value the host sets is answered on the next frame.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class GUISkin : Object { }

    public class GUIStyle
    {
        public static GUIStyle none => new GUIStyle();
    }

    public class GUIContent
    {
        public string text;
        public Texture image;
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }

    public static class GUI
    {
        /// <summary>One thing drawn: its kind, its text (or texture name) and its rect where one is given.</summary>
        public class Drawn { public string kind, text; public Rect? rect; }

        public delegate void WindowFunction(int id);

        public static GUISkin skin;
        public static int depth;

        /// <summary>What the last frame drew.</summary>
        public static List<Drawn> drawn = new List<Drawn>();
        static List<Drawn> drawing = new List<Drawn>();
        static string clickText;
        static Vector2? clickPoint;
        static readonly Dictionary<int, float> slides = new Dictionary<int, float>();
        static int sliderCount;
        static Vector2 origin;
        /// <summary>Whether the last frame took the click that was set.</summary>
        public static bool clickTaken;

        /// <summary>A click on the button with this text, on the next frame.</summary>
        public static void ClickText(string text) { clickText = Plain(text); clickPoint = null; }
        /// <summary>A click at this point (pixels from the top-left), on the next frame.</summary>
        public static void ClickAt(float x, float y) { clickPoint = new Vector2(x, y); clickText = null; }
        /// <summary>A value for the n-th slider (from 1) drawn on the next frame.</summary>
        public static void Slide(int n, float value) => slides[n] = value;

        /// <summary>Text on one line, trimmed, as the host prints and matches it.</summary>
        public static string Plain(string text) => Regex.Replace(text ?? "", @"\s+", " ").Trim();

        internal static void Clear() { drawn = new List<Drawn>(); drawing = new List<Drawn>(); clickText = null; clickPoint = null; slides.Clear(); clickTaken = false; }
        internal static void Begin() { drawing = new List<Drawn>(); sliderCount = 0; origin = Vector2.zero; clickTaken = false; }
        internal static void End() { drawn = drawing; clickText = null; clickPoint = null; slides.Clear(); }

        static Rect? Add(string kind, string text, Rect? rect)
        {
            if (rect is Rect r) rect = new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height);
            drawing.Add(new Drawn { kind = kind, text = Plain(text), rect = rect });
            return rect;
        }

        internal static bool Clicked(string text, Rect? rect)
        {
            rect = Add("button", text, rect);
            bool hit = !clickTaken && (clickText != null && clickText == Plain(text) || clickPoint is Vector2 p && rect is Rect r && r.Contains(p));
            if (hit) clickTaken = true;
            return hit;
        }

        internal static float Slider(float value, float min, float max)
        {
            if (slides.TryGetValue(++sliderCount, out var set)) value = Mathf.Clamp(set, min, max);
            Add("slider " + sliderCount, $"{value:0.##} ({min:0.##} to {max:0.##})", null);
            return value;
        }

        internal static void Layout(string kind, string text) => Add(kind, text, null);

        public static bool Button(Rect position, string text) => Clicked(text, position);
        public static bool Button(Rect position, GUIContent content) => Clicked(content.text, position);
        public static void Box(Rect position, string text) => Add("box", text, position);
        public static void Label(Rect position, string text) => Add("label", text, position);
        public static void DrawTexture(Rect position, Texture image) => Add("texture", image ? image.name : "none", position);
        public static void DragWindow(Rect position) { }

        /// <summary>Calls the window's function at once; its rects are inside the window.</summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Add("window", text, clientRect);
            var outer = origin;
            origin = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
            func(id);
            origin = outer;
            return clientRect;
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text) => GUI.Clicked(text, null);
        public static bool Button(GUIContent content) => GUI.Clicked(content.text, null);
        public static void Box(string text) => GUI.Layout("box", text);
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style) => scrollPosition;
        public static void EndScrollView() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static float HorizontalSlider(float value, float leftValue, float rightValue) => GUI.Slider(value, leftValue, rightValue);
    }
}
