// Stand-in for the Unity engine, written for this project: the immediate-mode GUI, recorded for the frame instead of drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    //>One thing drawn in the frame: a label's text or a texture's name.
    public class GUIDrawn
    {
        public int depth;
        public string text;
        public string texture;
        public Rect rect;
        public Rect texCoords;
        public Color color;
        public int fontSize;

        public override string ToString()
        {
            return text != null
                ? string.Format("label \"{0}\" {1} size {2} {3} depth {4}", text, rect, fontSize, color, depth)
                : string.Format("texture {0} {1} coords {2} {3} depth {4}", texture, rect, texCoords, color, depth);
        }
    }

    public static class GUI
    {
        internal static List<GUIDrawn> s_lstDrawn = new List<GUIDrawn>();

        public static int depth;
        public static Color color = Color.white;

        public static void Label(Rect a_Position, string a_sText)
        {
            // Unity draws this overload with the skin's label style. This stub passes no style, so
            // the record's font size is 0.
            Label(a_Position, a_sText, null);
        }

        public static void Label(Rect a_Position, string a_sText, GUIStyle a_Style)
        {
            s_lstDrawn.Add(new GUIDrawn { depth = depth, text = a_sText, rect = a_Position, color = color,
                                          fontSize = a_Style != null ? a_Style.fontSize : 0 });
        }

        public static void DrawTextureWithTexCoords(Rect a_Position, Texture a_Image, Rect a_TexCoords)
        {
            s_lstDrawn.Add(new GUIDrawn { depth = depth, texture = a_Image != null ? a_Image.name : null, rect = a_Position,
                                          texCoords = a_TexCoords, color = color });
        }
    }
}
