// Stand-in for Unity's IMGUI (GUI): records what OnGUI draws each frame as text lines; the host clicks a control by its text.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static List<string> drawing = new List<string>();
        static List<string> drawn = new List<string>();
        // Texts of the clickable controls and entries drawn in the last frame.
        static List<string> clickable = new List<string>();
        static List<string> clickableDrawing = new List<string>();
        // The text of the control or entry clicked, taking effect in the next frame's OnGUI.
        static string click;

        // What the last completed frame drew, one line a control.
        public static IList<string> Drawn
        {
            get { return drawn.AsReadOnly(); }
        }

        public static void BeginFrame()
        {
            drawing = new List<string>();
            clickableDrawing = new List<string>();
        }

        public static void EndFrame()
        {
            drawn = drawing;
            clickable = clickableDrawing;
            click = null;
        }

        // Clicks the control or entry whose text is `text` (exactly, else its first line equal to or starting with it).
        public static bool Click(string text)
        {
            string found = Find(text, true) ?? Find(text, false);
            if (found != null)
            {
                click = found;
            }
            return found != null;
        }

        static string Find(string text, bool exact)
        {
            foreach (string entry in clickable)
            {
                string firstLine = entry.Split('\n')[0];
                if (exact ? entry == text || firstLine == text : firstLine.StartsWith(text))
                {
                    return entry;
                }
            }
            return null;
        }

        static bool Clicked(string text)
        {
            clickableDrawing.Add(text);
            if (click != null && click == text)
            {
                click = null;
                return true;
            }
            return false;
        }

        static string Flat(string text)
        {
            return text.Replace("\n", " ");
        }

        public static void Label(Rect position, string text)
        {
            drawing.Add("Label: " + Flat(text));
        }

        public static bool Button(Rect position, string text)
        {
            drawing.Add("Button: " + Flat(text));
            return Clicked(text);
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            if (Clicked(text))
            {
                value = !value;
            }
            drawing.Add("Toggle " + (value ? "[x] " : "[ ] ") + Flat(text));
            return value;
        }

        public static int Toolbar(Rect position, int selected, string[] texts)
        {
            return Entries("Toolbar: ", selected, texts);
        }

        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            return Entries("Grid: ", selected, texts);
        }

        static int Entries(string kind, int selected, string[] texts)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (Clicked(texts[i]))
                {
                    selected = i;
                }
            }
            List<string> shown = new List<string>();
            for (int i = 0; i < texts.Length; i++)
            {
                shown.Add(Flat(texts[i]) + (i == selected ? "*" : ""));
            }
            drawing.Add(kind + string.Join(" | ", shown));
            return selected;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            drawing.Add("Texture: " + image.name + " " + image.width + "x" + image.height);
        }
    }
}
