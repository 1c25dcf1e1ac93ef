/*
 * Scrolls a material's main texture offset each frame by OffsetRate per second. At rate (0.5, 0)
 * the offset moves 0.5 along x every second.
 */
using UnityEngine;

public class MaterialOffsetHelper : MonoBehaviour
{
    public Vector2 OffsetRate;
    public Material MaterialToUse;

    public void SetMaterial(Material materialToSet)
    {
        MaterialToUse = materialToSet;
    }
    
    public void SetOffset(Material materialToUse, Vector2 offsetRate)
    {
        OffsetRate = offsetRate;
        MaterialToUse = materialToUse;
    }

    /// <summary>
    /// Sets the offset back to zero, but Update keeps scrolling from there while a material is set.
    /// </summary>
    public void ResetOffset()
    {
        if (MaterialToUse != null)
        {
            MaterialToUse.mainTextureOffset = new Vector2(0, 0);
        }
    }

    private void Update()
    {
        if (MaterialToUse != null)
        {
            MaterialToUse.mainTextureOffset += Time.deltaTime * OffsetRate;
        }
    }
}
