using System.Collections.Generic;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using DarkTonic.MasterAudio;

/// <summary>
/// Delegate for an EnhancedScroller: each entry in _sectionData becomes one cell, either a header
/// or a row of blocks.
/// </summary>
public class BlockInventoryScrollController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public SmallList<BaseCellData> _data;

    public EnhancedScroller scroller;

    public EnhancedScrollerCellView headerPrefab;
    public EnhancedScrollerCellView rowPrefab;

    public float CellViewSize;
    public float HeaderViewSize;

    public int blocksPerRow = 7;
    public int cachedTotalSections;

    public int numberOfCellsPerRow = 7;

    private List<SectionData> _sectionData;
    private List<int> indexBanners;

    // Use this for initialization
    void Start()
    {
        // tell the scroller that this script will be its delegate
        scroller.Delegate = this;
    }

    /// <summary>
    /// The scroller reloads immediately, so the section data must be set up before this is called.
    /// </summary>
    public void SetData(SmallList<BaseCellData> data, List<SectionData> sectionData, int totalSections, List<int> _indexBanners)
    {
        _data = data;
        _sectionData = sectionData;
        indexBanners = _indexBanners;
        cachedTotalSections = totalSections;

        // tell the scroller to reload now that we have the data
        scroller.ReloadData();


    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // Only _data is null-checked; the cell count comes from _sectionData, so the two must be
        // set together.
        if (_data == null)
            return 0;

        return _sectionData.Count;

    }



    /// <summary>
    /// Returns the view size according to the index received
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Header and row cells may differ in height; the sizes come from the inspector.
        if (_sectionData[dataIndex].typeOfCell is BlockHeaderData)
        {
            return HeaderViewSize;
        }
        else
        {
            return CellViewSize;
        }
    }

    /// <summary>
    /// Returns the row cell view
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        BlockItemDisplayScrollBase rowView = null;

        if (_sectionData[dataIndex].typeOfCell is BlockHeaderData)
        {
            rowView = scroller.GetCellView(headerPrefab) as BlockItemDisplayHeader;
            rowView.name = "[Header] Index: " + dataIndex.ToString();
            rowView.SetData(_sectionData[dataIndex].typeOfCell);
        }
        else if (_sectionData[dataIndex].typeOfCell is BlockCellData)
        {
            rowView = scroller.GetCellView(rowPrefab) as BlockItemDisplayScrollRow;
            rowView.name = "[NormalItem] Index: " + dataIndex.ToString();


            // bannersBefore counts the banners that come before this index, but it is not used afterwards.
            var bannersBefore = 0;
            for (var i = 0; i < indexBanners.Count; i++)
            {
                if(dataIndex > indexBanners[i])
                {
                    bannersBefore += 1;
                }
            }
            rowView.SetData(ref _data, dataIndex, _sectionData[dataIndex], this);
        }

        // return the cell to the scroller
        return rowView;
    }
}
