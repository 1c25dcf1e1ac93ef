using UnityEngine;

/// <summary>One quad of the block wall; it shows the material the wall manager gives it.</summary>
public class QuadTileScript : MonoBehaviour
{
    Renderer quadRenderer;

    /// <summary>Finds the quad's renderer.</summary>
    public void _setReferences()
    {
        quadRenderer = GetComponent<Renderer>();
    }

    public void SetMaterial(Material material)
    {
        if (quadRenderer == null)
            _setReferences();
        quadRenderer.sharedMaterial = material;
    }
}
