using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its items out in rows of at most maxColumns, balanced so that no row holds more than one
/// item more than another (e.g. 5 items in rows of 3 and 2, not 4 and 1), each row centred.
/// </summary>
public class UIGridLayout : MonoBehaviour
{
    public int maxColumns = 4;
    public Vector2 cellSize = new Vector2(100f, 100f);

    readonly List<Transform> items = new List<Transform>();

    /// <summary>The items, in the order added.</summary>
    public IList<Transform> Items
    {
        get { return items; }
    }

    /// <summary>Adds an item to the grid (laid out by BalanceRows).</summary>
    public void AddObject(Transform item)
    {
        if (item != null && !items.Contains(item))
            items.Add(item);
    }

    /// <summary>Places the items in balanced, centred rows from the top.</summary>
    public void BalanceRows()
    {
        items.RemoveAll(item => item == null);
        if (items.Count == 0 || maxColumns < 1)
            return;
        int rows = (items.Count + maxColumns - 1) / maxColumns;
        int perRow = items.Count / rows;
        int longerRows = items.Count % rows;
        int index = 0;
        for (int row = 0; row < rows; row++)
        {
            int count = perRow + (row < longerRows ? 1 : 0);
            float left = -(count - 1) * cellSize.x / 2f;
            for (int column = 0; column < count; column++, index++)
                items[index].localPosition = new Vector3(left + column * cellSize.x, -row * cellSize.y, 0f);
        }
    }
}
