using UnityEngine;

/// <summary>
/// This will essentially need to get connected to anything that you want to trigger the hover over system. 
/// TermID should match ones that are within the hover over file
/// </summary>

public class HoverOverHelper : MonoBehaviour
{
    /// <summary>
    /// Shows one shared tooltip with this object's term while hovered.
    /// </summary>
    public GameObject hoverOverPrefab;
    public string TermID;
    
    //because I'm trusting the unity editor here that there is only one of these; because the hover over should never go away
    //I don't need to recreate this; additionally I can leave the gameobject just deactivated without care
    public static HoverOver hoverOverPrefabSpawned;

    private void Start()
    {
        // Static, so the first helper to start creates it and every other helper shares it across
        // scenes.
        if (hoverOverPrefabSpawned == null)
        {
            hoverOverPrefabSpawned = Instantiate(hoverOverPrefab).GetComponent<HoverOver>();
            hoverOverPrefabSpawned.transform.SetParent(UIMainCanvas.instance.transform);
            hoverOverPrefabSpawned.gameObject.SetActive(false);
            // Resets the scale, which can change when the object is parented to the canvas.
            hoverOverPrefabSpawned.transform.localScale = Vector3.one; //in case the size got messed up during instantiation
        }
    }

    public void SetHover(bool shouldEnable)
    {
        hoverOverPrefabSpawned.gameObject.SetActive(shouldEnable);

        if (shouldEnable)
        {
            // The object is enabled before the text is set, so the size and visibility checks run
            // on an active object.
            hoverOverPrefabSpawned.SetText(TermID);
        }
    }
}
