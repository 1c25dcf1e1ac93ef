using UnityEngine;

/// <summary>Plays NPC chats by their asset name.</summary>
public static class ChatBoxController
{
    public const string ChatBoxPathPrefix = "ChatBoxes/";

    /// <summary>The chat played last, null before the first.</summary>
    public static ChatBoxData CurrentChat { get; private set; }

    /// <summary>Loads the chat of that name and plays it.</summary>
    public static void PlayChat(string chatBoxName)
    {
        CurrentChat = Resources.Load<ChatBoxData>(ChatBoxPathPrefix + chatBoxName);
        Debug.Log("Chat: " + CurrentChat.name);
    }
}
