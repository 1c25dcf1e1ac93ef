/*
 * Screen-space helpers for RectTransforms: mapping one rect's position into another's anchored
 * coordinates, and testing whether a rect's screen bounds meet a viewport or the screen.
 */
using UnityEngine;

public static class UIUtility
{
	public static Vector2 SwitchToRectTransform(RectTransform from, RectTransform to){
		Vector2 localPoint;

		Vector2	fromPivotDerivedOffset	=	new Vector2(	from.rect.width * from.pivot.x + from.rect.xMin	,
														        from.rect.height * from.pivot.y + from.rect.yMin	);	
		// A null camera projects as for a screen-space overlay canvas.
		Vector2	s	=	RectTransformUtility.WorldToScreenPoint(null, from.position);
		s					+=	fromPivotDerivedOffset;

		RectTransformUtility.ScreenPointToLocalPointInRectangle(to, s, null, out localPoint);
		Vector2	pivotDerivedOffset		=	new Vector2(	to.rect.width * to.pivot.x + to.rect.xMin	,
													            to.rect.height * to.pivot.y + to.rect.yMin	);
		// Adding anchoredPosition expresses the point in the same space as to.anchoredPosition.
		return to.anchoredPosition + localPoint - pivotDerivedOffset;
	}

	public static bool is_rectTransformsOverlap(Camera cam, RectTransform elem, RectTransform viewport = null)
	{
		Vector2 scren_boundary_min, scren_boundary_max;

		if(viewport != null)
		{
			Vector3[] c = new Vector3[4];
			viewport.GetWorldCorners (c);                   

			// GetWorldCorners fills bottom-left first and top-right third.
			scren_boundary_min = cam.WorldToScreenPoint(c[0]); 
			scren_boundary_max = cam.WorldToScreenPoint(c[2]); 

		}
		else
		{
			scren_boundary_min = new Vector2(0,0); 
			scren_boundary_max = new Vector2(Screen.width , Screen.height); //Consider this is the screem boundary (Currenlty we are not considering the screen ratio diff)
		}
		// Shrinking by one pixel per side makes a rect that only grazes the edge count as outside.
		scren_boundary_min += Vector2.one;
		scren_boundary_max -= Vector2.one;


		Vector3[] v = new Vector3[4];
		elem.GetWorldCorners (v);           
		Vector2 pos_min = cam.WorldToScreenPoint(v[0]);
		Vector2 pos_max = cam.WorldToScreenPoint(v[2]);    

		// Overlap fails only when the rects are separated on some axis, and equal edges still
		// count as overlapping.
		if(pos_min.x > scren_boundary_max.x) //max out of screen
			return false;
		if(pos_min.y > scren_boundary_max.y) //max out of screen
			return false;

		if(pos_max.x < scren_boundary_min.x) //max out of screen
			return false;
		if(pos_max.y < scren_boundary_min.y) //max out of screen
			return false;

		return true;

	}




}
