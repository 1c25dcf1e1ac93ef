/*
 * A serializable UnityEvent that carries a single bool value.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class BoolEvent : UnityEvent<bool>
{

}
