/// <summary>
/// A serializable UnityEvent carrying a string, so handlers can be wired in the Inspector.
/// </summary>
[System.Serializable] public class StringEvent : UnityEngine.Events.UnityEvent<string> { }
