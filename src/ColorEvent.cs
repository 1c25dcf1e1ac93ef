/// <summary>
/// A serializable UnityEvent carrying a Color, so handlers can be wired in the Inspector.
/// </summary>
[System.Serializable] public class ColorEvent : UnityEngine.Events.UnityEvent<UnityEngine.Color> { }
