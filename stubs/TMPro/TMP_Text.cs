// Stand-in for TextMesh Pro (TMPro): TMP_Text and its UI and world components hold their text and
// style values. No font is rendered: the link data is parsed from the text's <link="id"> tags, and
// the text's size is an estimate from the character count and the font size (see textBounds).
using System.Text;
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Text : MonoBehaviour
    {
        // The size estimate in place of glyph layout: an average glyph is half the font size wide
        // and a line is 1.2 font sizes tall.
        const float GlyphWidthPerFontSize = 0.5f;
        const float LineHeightPerFontSize = 1.2f;

        [SerializeField] string m_text = "";
        [SerializeField] Color m_color = Color.white;
        [SerializeField] float m_fontSize = 36f;
        [SerializeField] bool m_enableAutoSizing;
        [SerializeField] bool m_richText = true;
        [SerializeField] bool m_raycastTarget = true;
        [SerializeField] Material m_material;

        TMP_TextInfo parsedInfo;
        string parsedText;
        bool parsedRich;

        // The engine's text components sit on a RectTransform.
        void Awake()
        {
            if (!(transform is RectTransform)) gameObject.AddComponent<RectTransform>();
        }

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }
        public Color color { get { return m_color; } set { m_color = value; } }
        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
        // Kept as a setting only: with no layout there is no overflow to shrink the font for.
        public bool enableAutoSizing { get { return m_enableAutoSizing; } set { m_enableAutoSizing = value; } }
        public bool richText { get { return m_richText; } set { m_richText = value; } }
        public bool raycastTarget { get { return m_raycastTarget; } set { m_raycastTarget = value; } }
        public Material material { get { return m_material; } set { m_material = value; } }

        /// <summary>The text's parsed data (its links), always that of the current text.</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                if (parsedInfo == null || parsedText != m_text || parsedRich != m_richText) ForceMeshUpdate();
                return parsedInfo;
            }
        }

        /// <summary>
        /// Estimated bounds of the visible text, in the component's local space: as wide as its
        /// longest line and as tall as its lines (see the constants above), centred on its rect.
        /// An empty text has a zero size.
        /// </summary>
        public Bounds textBounds
        {
            get
            {
                string visible = VisibleText();
                Vector3 center = Vector3.zero;
                if (transform is RectTransform rt) center = rt.rect.center;
                if (visible.Length == 0) return new Bounds(center, Vector3.zero);
                string[] lines = visible.Split('\n');
                int longest = 0;
                foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
                var size = new Vector3(longest * m_fontSize * GlyphWidthPerFontSize, lines.Length * m_fontSize * LineHeightPerFontSize, 0f);
                return new Bounds(center, size);
            }
        }

        /// <summary>Parses the current text again at once, as a mesh rebuild would.</summary>
        public void ForceMeshUpdate()
        {
            parsedText = m_text;
            parsedRich = m_richText;
            parsedInfo = TMP_TextInfo.Parse(m_text, m_richText);
        }

        /// <summary>The text as shown: rich-text tags removed (when rich text is on), <br> as a new line.</summary>
        internal string VisibleText()
        {
            if (!m_richText) return m_text;
            var sb = new StringBuilder();
            int i = 0;
            while (i < m_text.Length)
            {
                int close = m_text[i] == '<' ? m_text.IndexOf('>', i + 1) : -1;
                if (close > i + 1)
                {
                    string tag = m_text.Substring(i + 1, close - i - 1).Trim().ToLowerInvariant();
                    if (tag == "br" || tag == "br/") sb.Append('\n');
                    i = close + 1;
                    continue;
                }
                sb.Append(m_text[i]);
                i++;
            }
            return sb.ToString();
        }
    }

    /// <summary>The UI (canvas) text component.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>The world-space text component.</summary>
    public class TextMeshPro : TMP_Text
    {
    }
}
