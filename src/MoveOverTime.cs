/*
 * Slides the object at MoveSpeed units per second along its local axes.
 */
using UnityEngine;

public class MoveOverTime : MonoBehaviour
{
    public Vector3 MoveSpeed;

    void Update()
    {
        transform.Translate(MoveSpeed.x * Time.deltaTime, MoveSpeed.y * Time.deltaTime, MoveSpeed.z * Time.deltaTime);
    }
}
