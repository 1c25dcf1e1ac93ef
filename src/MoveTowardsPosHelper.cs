using UnityEngine;

public class MoveTowardsPosHelper : MonoBehaviour
{
    public Vector3 VectorToMoveTowards;

    // speed is the speed of movement
    public float speed = 3.0f;
    
    void Update()
    {
        float step = speed * Time.deltaTime; // calculate distance to move
        // Moves at most speed × deltaTime per frame. Example: speed 3 at 60 fps moves 0.05 units a
        // frame.
        transform.position = Vector3.MoveTowards(transform.position, VectorToMoveTowards, step);
    }
}
