/*
 * A serializable UnityEvent carrying a Vector3, so handlers can be wired in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable] public class Vector3Event : UnityEvent<Vector3> { }
