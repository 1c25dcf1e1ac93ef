// Stand-in for TextMesh Pro (TMPro): the parsed data of a text (its links, read from the
// <link="id"> tags) and TMP_TextUtilities' pointer-over-link query.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];

        /// <summary>
        /// Finds every opening <link=id>, <link="id"> or <link='id'> tag, in order. Tags are only
        /// read when rich text is on.
        /// </summary>
        internal static TMP_TextInfo Parse(string text, bool richText)
        {
            var info = new TMP_TextInfo();
            if (!richText || string.IsNullOrEmpty(text)) return info;
            var links = new List<TMP_LinkInfo>();
            int i = 0;
            while (i < text.Length)
            {
                int open = text.IndexOf("<link", i, System.StringComparison.OrdinalIgnoreCase);
                if (open < 0) break;
                int close = text.IndexOf('>', open);
                int eq = text.IndexOf('=', open);
                if (close < 0) break;
                if (eq < 0 || eq > close || text.Substring(open + 5, eq - open - 5).Trim().Length != 0)
                {
                    i = open + 5;
                    continue;
                }
                int idStart = eq + 1, idEnd = close;
                while (idStart < idEnd && text[idStart] == ' ') idStart++;
                while (idEnd > idStart && text[idEnd - 1] == ' ') idEnd--;
                if (idEnd - idStart >= 2 && (text[idStart] == '"' || text[idStart] == '\'') && text[idEnd - 1] == text[idStart])
                {
                    idStart++;
                    idEnd--;
                }
                links.Add(new TMP_LinkInfo(text, idStart, idEnd - idStart));
                i = close + 1;
            }
            info.linkInfo = links.ToArray();
            return info;
        }
    }

    public struct TMP_LinkInfo
    {
        readonly string source;
        readonly int idStart, idLength;

        internal TMP_LinkInfo(string source, int idStart, int idLength)
        {
            this.source = source;
            this.idStart = idStart;
            this.idLength = idLength;
        }

        /// <summary>The id written in the link's opening tag.</summary>
        public string GetLinkID() { return source == null ? "" : source.Substring(idStart, idLength); }
    }

    public static class TMP_TextUtilities
    {
        /// <summary>
        /// The index of the link under a screen point, or -1. With no glyph layout there is no
        /// way to tell which of several links a point is over, so the rule is: when the text has
        /// exactly one link and the point lies inside the text's rectangle (seen through the
        /// camera; null for an overlay canvas), that link (0); otherwise -1.
        /// </summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            if (text == null || text.textInfo.linkInfo.Length != 1) return -1;
            var rect = text.transform as RectTransform;
            if (rect == null || !RectTransformUtility.RectangleContainsScreenPoint(rect, position, camera)) return -1;
            return 0;
        }
    }
}
