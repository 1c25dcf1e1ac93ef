/*
 * Each frame eases localScale toward targetScale by speed × deltaTime of the remaining gap.
 */
using UnityEngine;

public class ScaleOverTime : MonoBehaviour
{
    public Vector3 targetScale;
    public float speed;

    public bool useWorldReference;

    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, targetScale, speed * Time.deltaTime);
    }
}
