/*
 * Deactivates objects tagged ExplodeBlocks when they hit this floor.
 */
using UnityEngine;

public class QuadFloorScript : MonoBehaviour 
{
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "ExplodeBlocks") {
            col.gameObject.SetActive(false);
        }
    }
}
