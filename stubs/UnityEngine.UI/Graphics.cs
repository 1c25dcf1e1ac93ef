// Stand-in for the engine's UnityEngine.UI graphics: Graphic, MaskableGraphic, Image, RawImage and
// Text. Nothing is drawn: each holds the values it is given (colour, sprite, fill, text). The
// graphic raycast the EventSystem uses is computed from the RectTransforms under each Canvas.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultMaterial;
        Material m_Material;

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultMaterial == null) s_DefaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
                return s_DefaultMaterial;
            }
        }

        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
            set { m_Material = value; }
        }

        // A UI graphic lives on a RectTransform (the engine requires one): a plain Transform is
        // turned into one when first asked for.
        public RectTransform rectTransform
        {
            get
            {
                if (!(transform is RectTransform)) gameObject.AddComponent<RectTransform>();
                return (RectTransform)transform;
            }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer r = GetComponent<CanvasRenderer>();
                return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
            }
        }

        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        // No fading happens over time: the end value is applied at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            if (useAlpha) canvasRenderer.SetAlpha(targetColor.a);
        }

        // The screen-space rectangle test: the world corners of the RectTransform, taken to screen
        // by the canvas camera (none for an overlay canvas, where world units are pixels).
        bool Contains(Vector2 screenPosition, Camera cam)
        {
            var corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector3 corner in corners)
            {
                Vector2 p = RectTransformUtility.WorldToScreenPoint(cam, corner);
                minX = Mathf.Min(minX, p.x); maxX = Mathf.Max(maxX, p.x);
                minY = Mathf.Min(minY, p.y); maxY = Mathf.Max(maxY, p.y);
            }
            return screenPosition.x >= minX && screenPosition.x <= maxX && screenPosition.y >= minY && screenPosition.y <= maxY;
        }

        static bool BlockedByCanvasGroup(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group == null || !group.enabled) continue;
                if (!group.blocksRaycasts) return true;
                if (group.ignoreParentGroups) return false;
            }
            return false;
        }

        // Every enabled raycast-target graphic in an active hierarchy under an enabled root Canvas
        // whose rectangle holds the position, topmost first: higher canvas sortingOrder, then drawn
        // later (a child after its parent, a later sibling after an earlier one).
        internal static void RaycastAll(Vector2 screenPosition, List<RaycastResult> results)
        {
            var hits = new List<(Graphic graphic, int sortingOrder, int depth)>();
            int depth = 0;
            foreach (Canvas canvas in FindObjectsOfType<Canvas>())
            {
                if (!canvas.isRootCanvas) continue;
                Camera cam = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
                Collect(canvas.transform, canvas.sortingOrder, cam, screenPosition, hits, ref depth);
            }
            foreach (var hit in hits.OrderByDescending(h => h.sortingOrder).ThenByDescending(h => h.depth))
            {
                results.Add(new RaycastResult
                {
                    gameObject = hit.graphic.gameObject,
                    depth = hit.depth,
                    sortingOrder = hit.sortingOrder,
                    index = results.Count,
                    screenPosition = screenPosition,
                    worldPosition = hit.graphic.transform.position
                });
            }
        }

        static void Collect(Transform t, int sortingOrder, Camera cam, Vector2 screenPosition, List<(Graphic, int, int)> hits, ref int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Graphic g in t.GetComponents<Graphic>())
            {
                depth++;
                if (g.enabled && g.raycastTarget && !BlockedByCanvasGroup(t) && g.Contains(screenPosition, cam))
                    hits.Add((g, sortingOrder, depth));
            }
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), sortingOrder, cam, screenPosition, hits, ref depth);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        Sprite m_OverrideSprite;
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get; set; } = 14;
    }
}
