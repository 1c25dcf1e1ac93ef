/*
 * Flashes or sets a color on a material, and puts the material's starting color back on destroy.
 * In RendererChange mode, Start replaces StandardMaterial with the renderer's own material copy
 * from GetMaterialUsed; otherwise the assigned material itself is edited. A flash sets a color,
 * waits 0.05 seconds, and then sets DefaultColor.
 */
using UnityEngine;

/// <summary>
/// WARNING: Editing with this will edit the actual material source!! (for all instances) So its on you be careful!
/// For handling some color changes
/// </summary>

public class MaterialColorHelper : MonoBehaviour 
{
    public enum ColorMode
    {
        MaterialChange,
        RendererChange
    }

    public ColorMode CurrentColorMode;
    public Material StandardMaterial;
    public MeshRenderer MeshRendererInstance;
    public Color NewColor = Color.white;
    public Color DefaultColor = Color.white;
    public Color[] NewColorArray;
    /// <summary>
    /// Cached so every flash reuses one wait object instead of allocating a new one.
    /// </summary>
    private WaitForSeconds HitWaitForSeconds = new WaitForSeconds(0.05f);
    private Material MeshMaterialInstance;
    private bool isChanging;
    private Color m_startColor;
    private bool m_colorSet;
    private bool m_itemDestroyed;

    private void Start()
    {
        if (CurrentColorMode == ColorMode.RendererChange)
        {
            StandardMaterial = GetMaterialUsed();
        }

        // Recorded after the mode swap, so this is the color of whichever material is actually
        // edited.
        m_startColor = StandardMaterial.color;
        m_colorSet = true;
    }

    private void OnDestroy()
    {
        if (m_colorSet)
        {
            StandardMaterial.color = m_startColor;
            // The flash coroutine and the color setters check this flag before writing, so they
            // leave the restored color alone.
            m_itemDestroyed = true;
        }
    }

    private void OnDisable()
    {
        // A flash stopped by the disable must not block the flashes after it.
        isChanging = false;
    }

    public void ChangeColorForFrame()
    {
        // A parameterless flash that is already running makes new calls return at once, so flashes
        // never stack.
        if (isChanging)
        {
            return;
        }

        isChanging = true;

        if (gameObject != null)
        {
            StartCoroutine(changeColorForFrame(NewColor));
        }
    }

    System.Collections.IEnumerator changeColorForFrame(Color colorToUse)
    {
        StandardMaterial.color = colorToUse;
        yield return HitWaitForSeconds;
        if (!m_itemDestroyed)
        {
            StandardMaterial.color = DefaultColor;
        }
        isChanging = false;
    }

    /// <summary>
    /// Unlike the parameterless overload, this one ignores isChanging and can overlap a running
    /// flash. An index at or past the end of NewColorArray is skipped.
    /// </summary>
    public void ChangeColorForFrame(int colorIndex)
    {
        if (gameObject == null)
        {
            return;
        }

        if (NewColorArray.Length > colorIndex)
        {
            StartCoroutine(changeColorForFrame(NewColorArray[colorIndex]));
        }
    }

    public void ChangeColorToNew()
    {
        if (!m_itemDestroyed)
        {
            StandardMaterial.color = NewColor;
        }
    }

    public void ChangeColorToDefault()
    {
        if (!m_itemDestroyed)
        {
            StandardMaterial.color = DefaultColor;
        }
    }

    public Material GetMaterialUsed()
    {
        if (CurrentColorMode == ColorMode.RendererChange)
        {
            if (MeshMaterialInstance == null)
            {
                // Reading the renderer's material gives that renderer its own copy. The copy is
                // cached, so later calls return the same one.
                MeshMaterialInstance = MeshRendererInstance.material;
            }
            return MeshMaterialInstance;
        }
        else
        {
            return StandardMaterial;
        }
    }
}
