/*
 * Ensures a GridLayoutGroup shows at least minCols columns: it counts how many current-size cells
 * fit across the grid's width and, if too few, resizes the cells so minCols fit, with height set
 * from aspectRatio.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridLayoutHelper : MonoBehaviour
{
	public GridLayoutGroup target;

    public int minCols = 3;

	public float aspectRatio = 1;

	public void CheckLayoutSize()
	{
		RectTransform parentTransform = target.transform as RectTransform;

		if (null == parentTransform)
		{
			return;
		}

		float parentWidth = parentTransform.rect.width;
		float cellWidth = target.cellSize.x;

		float leftoverWidth = parentWidth;
		int currentCols = 0;
		// Each pass removes one cell and one spacing; e.g. width 500, cell 200, spacing 10 goes
		// 500 → 290 → 80, giving 2 columns.
		while (leftoverWidth > cellWidth)
		{
			leftoverWidth -= cellWidth;
			leftoverWidth -= target.spacing.x;
			currentCols++;
		}

		if (currentCols >= minCols)
		{
			return;
		}

        // With width 500, spacing 10 and minCols 3 this gives (500 − 20) / 3 − 1 = 159.
        float flexibleWidth = ((parentWidth - (target.spacing.x * 2)) / minCols) - 1;

		target.cellSize = new Vector2(flexibleWidth, flexibleWidth * aspectRatio);
	}

	public void SetCellSizeSquare(float cellSize)
	{
		target.cellSize = new Vector2(cellSize, cellSize);
	}
}
