/*
 * Spins the object around its Z axis by rateOfRotation degrees per second.
 */
using UnityEngine;

public class SpriteRotator : MonoBehaviour
{
    [SerializeField] private float rateOfRotation;

    void Update()
    {
        transform.Rotate(0f, 0f, rateOfRotation * Time.deltaTime);
    }
}
