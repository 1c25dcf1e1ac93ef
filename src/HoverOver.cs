using UnityEngine;
using TMPro; 

/// <summary>
/// Hover Over object will need to be placed onto the UI Main Canvas
/// </summary>

public class HoverOver : MonoBehaviour
{
    /// <summary>
    /// Tooltip that follows the mouse, sized to its localized text and flipped left when it would
    /// go off screen.
    /// </summary>
    public I2.Loc.Localize text;
    public TextMeshProUGUI textMesh;
    public RectTransform rectTransform;
    public Vector3 defaultOffset;
    private Vector3 calculatedOffset;
    public Vector2 defaultSizeDelta;
    public float defaultFontSize;
    private Vector3[] corners = new Vector3[4];

    /// <summary>
    /// When a hover over is shown for a specific object, it should call this function with the proper translation ID.
    /// </summary>
    /// <param name="term"> This is the term id in localization that is required. Examples: add as many segments with a . to target specific translations Example: BiomeRequirements.Desert</param>

    public void SetText(string term)
    {
        //reset back to the original values
        rectTransform.sizeDelta = defaultSizeDelta;
        // Size and font go back to their defaults first so a longer earlier term doesn't carry
        // over.
        textMesh.fontSize = defaultFontSize;
        
        text.SetTerm(term);

        // Every space becomes a line break, so each word sits on its own line.
        textMesh.text = textMesh.text.Replace(' ', '\n');
        // Forces the mesh to rebuild so the text bounds match the new text this frame.
        textMesh.ForceMeshUpdate();
        
        rectTransform.sizeDelta = textMesh.textBounds.size;
        
        //turn off auto sizing because it was making the square bigger once it starts setting the object position
        textMesh.enableAutoSizing = false;
        
        calculatedOffset = defaultOffset;
        
        updateHoverOverPosition();
        
        //check if the position of the textbox is within the screen when its trying to set its position
        
        // Corners 0 and 2 are bottom-left and top-right in world space; their x distance is the
        // box width.
        rectTransform.GetWorldCorners(corners);

        if (!rectTransform.IsFullyVisibleFrom(CameraController.GetCameraOfType(CameraController.CameraType.Main)))
        {
            // Moves the box left of the cursor by its own width.
            calculatedOffset = new Vector3(defaultOffset.x - Mathf.Abs(corners[0].x - corners[2].x), defaultOffset.y, defaultOffset.z);
            updateHoverOverPosition();

            if (!rectTransform.IsFullyVisibleFrom(CameraController.GetCameraOfType(CameraController.CameraType.Main)))
            {
                // If it still doesn't fit, it goes back to default size and auto sizing shrinks
                // the font.
                rectTransform.sizeDelta = defaultSizeDelta;
                textMesh.enableAutoSizing = true;
            }
        }
    }

    private void Update()
    {
        updateHoverOverPosition();
    }

    private void updateHoverOverPosition()
    {
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

        if (transform != null && Camera.main != null)
        {
            // The tooltip is placed 10 units in front of the main camera.
            mousePos.z = 10;
            transform.position = Camera.main.ScreenToWorldPoint(mousePos);
            transform.position += calculatedOffset;
        }
    }
}
