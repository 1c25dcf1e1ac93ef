/*
 * Lists statistics as pooled line views under a layout group and keeps their layout current.
 * FirstActivate creates the StatisticsScrollView data if needed, makes a pool sized to its stat
 * lines, spawns one view per line and schedules a layout rebuild after a frame. Activate refreshes
 * the data, fades the tab in and listens for screen rescales. View changes and rescales only raise
 * m_rebuildLayout, which Update turns into a WaitRebuildLayout run while it refreshes the stats
 * each frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIStatisticsTab : UISubcanvas
{
    public GameObject statLineTemplate;
    public LayoutGroup layout;
    public ContentSizeFitter fitter;
    public CanvasGroup fadeGroup;

    /// <summary>
    /// Created by whichever of Activate or FirstActivate runs first, so both check it for null.
    /// </summary>
    private StatisticsScrollView m_GUIStatScreen;
    /// <summary>
    /// Set by FirstActivate, view changes and rescales, and consumed in Update, so several requests
    /// in one frame cause only one rebuild.
    /// </summary>
    private bool m_rebuildLayout;

    protected override void Activate()
    {
        base.Activate();

        if (null == m_GUIStatScreen) m_GUIStatScreen = new StatisticsScrollView(new Rect(), 0);
        m_GUIStatScreen.updateData();

        fadeGroup.alpha = 0;
        LeanTween.alphaCanvas(fadeGroup, 1, .05f);
        
        // Removing the handler before adding it keeps repeated activations from registering
        // OnRescale more than once.
        GUIextensions.ScreenRescaled -= OnRescale;
        GUIextensions.ScreenRescaled += OnRescale;
    }

    protected override void FirstActivate ()
    {
        base.FirstActivate ();

        if (null == m_GUIStatScreen)
        {
            m_GUIStatScreen = new StatisticsScrollView(new Rect(), 0);
            m_GUIStatScreen.updateData();
        }

        M8.PoolDataManager poolCtrlData = M8.PoolController.CreatePool("UIStats");
        // Preallocates one pooled instance per stat line, passing the same count for both size
        // arguments.
        poolCtrlData.AddType(statLineTemplate.transform, m_GUIStatScreen.statLines.Count, m_GUIStatScreen.statLines.Count);

        for (int i = 0; i < m_GUIStatScreen.statLines.Count; i++)
        {
            StatsLineView statLineView = M8.PoolController.Spawn("UIStats", statLineTemplate.name, statLineTemplate.name, layout.transform).GetComponent<StatsLineView>();
            // Spawned objects without a StatsLineView component are skipped.
            if (null != statLineView)
            {
                statLineView.statLine = m_GUIStatScreen.statLines[i];
                statLineView.Init();
                statLineView.OnViewChanged += Layout_OnViewChanged;
            }
        }
        m_rebuildLayout = true;

        // Flushes pending canvas updates, then waits one frame before starting the rebuild.
        Canvas.ForceUpdateCanvases();
        StartCoroutine(CoroutineUtility.SimpleWaitFrame(() =>
        {
            StartCoroutine(WaitRebuildLayout());
        }));
    }

    protected override void Deactivate()
    {
        base.Deactivate();
        GUIextensions.ScreenRescaled -= OnRescale;
    }

    private void Layout_OnViewChanged()
    {
        m_rebuildLayout = true;
    }

    void Update()
    {
        if (isActivated)
        {
            if (null != m_GUIStatScreen) m_GUIStatScreen.updateStatsData();

            if (m_rebuildLayout)
            {
                StartCoroutine(WaitRebuildLayout());
                m_rebuildLayout = false;
            }
        }
    }

    IEnumerator WaitRebuildLayout()
    {
        layout.enabled = true;
        //Necessary to get the content fitter to calculate the scrollrect correctly (it will ignore certain cells sometimes otherwise by design as a bug avoidance technique)
        fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        LayoutRebuilder.ForceRebuildLayoutImmediate(layout.transform as RectTransform);
        yield return new WaitForEndOfFrame();
        // After the forced rebuild, the fitter and layout group are switched off, so the computed
        // sizes stay in place without further layout passes each frame.
        fitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
        layout.enabled = false;
    }

    private void OnRescale()
    {
        m_rebuildLayout = true;
    }
}
