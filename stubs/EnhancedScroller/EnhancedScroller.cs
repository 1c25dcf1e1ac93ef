// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller): a scroller asks its delegate for
// the number of cells, each cell's size and each cell's view; views are made from cell prefabs
// under the scroller's container and reused on the next reload. Every cell counts as visible.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public string cellIdentifier;
        [System.NonSerialized] public int cellIndex;
        [System.NonSerialized] public int dataIndex;
        [System.NonSerialized] public bool active;

        public virtual void RefreshCellView() { }
    }

    public class EnhancedScroller : MonoBehaviour
    {
        readonly List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> recycledCellViews = new List<EnhancedScrollerCellView>();
        readonly Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView> prefabOf = new Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView>();
        readonly List<float> cellSizes = new List<float>();
        RectTransform container;

        public IEnhancedScrollerDelegate Delegate { get; set; }

        /// <summary>The cell views made by the last reload, in data order (stand-in inspection).</summary>
        public IList<EnhancedScrollerCellView> ActiveCellViews { get { return activeCellViews.AsReadOnly(); } }

        RectTransform Container
        {
            get
            {
                if (!container)
                {
                    var go = new GameObject("Container", typeof(RectTransform));
                    container = (RectTransform)go.transform;
                    container.SetParent(transform, false);
                }
                return container;
            }
        }

        /// <summary>
        /// Puts the current views aside for reuse, then asks the delegate for the cell count, each
        /// size and each view, and stacks the views top to bottom in the container.
        /// </summary>
        public void ReloadData()
        {
            foreach (EnhancedScrollerCellView view in activeCellViews)
            {
                if (!view) continue;
                view.active = false;
                view.gameObject.SetActive(false);
                recycledCellViews.Add(view);
            }
            activeCellViews.Clear();
            cellSizes.Clear();
            if (Delegate == null) return;

            int count = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++) cellSizes.Add(Delegate.GetCellViewSize(this, i));

            float offset = 0f;
            for (int i = 0; i < count; i++)
            {
                EnhancedScrollerCellView view = Delegate.GetCellView(this, i, i);
                if (view)
                {
                    view.dataIndex = i;
                    view.cellIndex = i;
                    view.active = true;
                    if (view.transform is RectTransform rt)
                    {
                        rt.sizeDelta = new Vector2(rt.sizeDelta.x, cellSizes[i]);
                        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -offset);
                    }
                    activeCellViews.Add(view);
                }
                offset += cellSizes[i];
            }
            Container.sizeDelta = new Vector2(Container.sizeDelta.x, offset);
        }

        /// <summary>
        /// Returns a set-aside view made from the same prefab, or a new copy of the prefab under
        /// the container.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            recycledCellViews.RemoveAll(v => !v);
            foreach (EnhancedScrollerCellView dead in new List<EnhancedScrollerCellView>(prefabOf.Keys)) if (!dead) prefabOf.Remove(dead);
            EnhancedScrollerCellView view = recycledCellViews.Find(v => prefabOf.TryGetValue(v, out EnhancedScrollerCellView p) && p == cellPrefab);
            if (view)
            {
                recycledCellViews.Remove(view);
            }
            else
            {
                view = Object.Instantiate(cellPrefab, Container);
                view.cellIdentifier = cellPrefab.cellIdentifier;
                prefabOf[view] = cellPrefab;
            }
            view.transform.SetParent(Container, false);
            view.gameObject.SetActive(true);
            return view;
        }
    }
}
