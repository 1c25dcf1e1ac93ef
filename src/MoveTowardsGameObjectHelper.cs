using UnityEngine;

public class MoveTowardsGameObjectHelper : MonoBehaviour
{
    public Transform TransformToMoveTowards;

    // speed is the speed of movement
    public float speed = 3.0f;
    
    void Update()
    {
        // Update position every frame using unity's movetowards method setting our position (which the mover object is on)
        if (transform == null)
        {
            // Destroy is deferred until the end of the frame, so the rest of this update still
            // runs.
            Destroy(gameObject);
        }

        float step = speed * Time.deltaTime; // calculate distance to move
        if (TransformToMoveTowards != null)
        {
            // MoveTowards never overshoots; it stops exactly at the target.
            transform.position = Vector3.MoveTowards(transform.position, TransformToMoveTowards.position, step);
        }
    }
}
