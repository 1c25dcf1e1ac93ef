/*
 * After AttachGameObjectToCursor is called, moves the target object every frame to a point along
 * the main camera's ray through the mouse cursor.
 */
using UnityEngine;

public class MouseAttachHelper : MonoBehaviour 
{
    public float zDistance;
    public GameObject gameObjectToAttach;
    /// <summary>
    /// Once following starts it never stops.
    /// </summary>
    private bool shouldFollow;

    private void Update()
    {
        if (shouldFollow)
        {
            ObjectFollowCursor();
        }
    }
    
    void ObjectFollowCursor()
    {
        if (Camera.main != null)
        {
            Ray ray = Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
     
            // The ray starts on the camera's near plane, so zDistance is measured from there along
            // the cursor ray in world units.
            Vector3 pos = ray.origin + ray.direction * zDistance;
            
            if (gameObjectToAttach != null && gameObjectToAttach.transform != null)
            {
                gameObjectToAttach.transform.position = pos;
            }
        }
    }
    
    public void AttachGameObjectToCursor()
    {
        shouldFollow = true;
    }
}
