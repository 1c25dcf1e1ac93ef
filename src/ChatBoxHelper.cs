/*
 * Starts chat dialogues through ChatBoxController, either by name or by a weighted random pick.
 * StartWeightedChat first works out each entry's weight as its base weight plus the current Luck
 * stat times its luck weight, and adds them into TotalWeight. It then draws a number below that
 * total and walks the list to find the entry the number falls in.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatBoxHelper : MonoBehaviour
{
    private int TotalWeight;
    [System.Serializable]
    public struct WeightedChatBox
    {
        public int BaseWeight;
        public int LuckWeight;
        [HideInInspector]
        public int CalculatedWeight;
        public ChatBoxData ChatBoxDataObject;
    }
    public List<WeightedChatBox> WeightedChatBoxes = new List<WeightedChatBox>();

    public void StartChat(string chatBoxDataString)
    {
        ChatBoxController.PlayChat(chatBoxDataString);
    }
    
    public void StartChat(ChatBoxData chatBoxDataObject)
    {
        ChatBoxController.PlayChat(chatBoxDataObject.name);
    }

    public void StartWeightedChat()
    {
        CalculateWeights();
        ChatBoxData randomChat = GetRandomChat();
        
        if (randomChat != null)
        {
            ChatBoxController.PlayChat(randomChat.name);
        }
    }
    
    private void CalculateWeights()
    {
        TotalWeight = 0;
        
        for (int i = 0; i < WeightedChatBoxes.Count; i++)
        {
            //calculate the luck
            WeightedChatBox chatBox = WeightedChatBoxes[i];
            // The cast drops any fractional part of the sum. With base 10, Luck 2 and luck weight
            // 3, the weight is 16.
            chatBox.CalculatedWeight = (int) (chatBox.BaseWeight + StatController.CalculatedStats[Stat.Luck] * chatBox.LuckWeight);
            // The list holds structs, so the edited copy must be written back, or GetRandomChat
            // would still see the old weight.
            WeightedChatBoxes[i] = chatBox;
            TotalWeight += chatBox.CalculatedWeight;
        }
    }

    private ChatBoxData GetRandomChat()
    {
        int randomWeight = ResourceManager.rand.Next(0, TotalWeight);
        ChatBoxData finalChat = null;
        
        foreach (var weightedChatBox in WeightedChatBoxes)
        {
            // Each entry covers a slice as wide as its weight. With weights 3 and 5, draws 0 to 2
            // pick the first; draws 3 to 7 drop to 0 to 4 after 3 is subtracted and pick the
            // second. An entry with weight 0 is never picked, and a result of null makes
            // StartWeightedChat play nothing.
            if (randomWeight < weightedChatBox.CalculatedWeight)
            {
                finalChat = weightedChatBox.ChatBoxDataObject;
                break;
            }
            randomWeight -= weightedChatBox.CalculatedWeight;
        }

        return finalChat != null ? finalChat : null;
    }
}
