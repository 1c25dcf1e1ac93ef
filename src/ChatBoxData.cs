using UnityEngine;

/// <summary>One NPC chat, an asset found by its name under Resources/ChatBoxes.</summary>
public class ChatBoxData : ScriptableObject
{
}
