using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mobs (issue 10): the parts in the build while MobControllerNew waits on UIReturnRewardScreen.</summary>
    public class MobTests : SceneTest
    {
        enum TestOrigin { Test }

        public MobTests()
        {
            StatController.RemoveAllStatModifiersForOrigin(TestOrigin.Test);
            ResourceManager.rand = new System.Random(1);
        }

        static ChatBoxData Chat(string name)
        {
            ChatBoxData chat = ScriptableObject.CreateInstance<ChatBoxData>();
            chat.name = name;
            return chat;
        }

        [Fact]
        public void ChatBoxHelperPlaysAChatByName()
        {
            ChatBoxHelper helper = Add<ChatBoxHelper>();

            helper.StartChat("MinerGreeting");

            Assert.Equal("MinerGreeting", ChatBoxController.CurrentChat.name);
        }

        [Fact]
        public void WeightedChatFollowsLuck()
        {
            ChatBoxHelper helper = Add<ChatBoxHelper>();
            helper.WeightedChatBoxes = new List<ChatBoxHelper.WeightedChatBox>
            {
                new ChatBoxHelper.WeightedChatBox { BaseWeight = 0, LuckWeight = 0, ChatBoxDataObject = Chat("Plain") },
                new ChatBoxHelper.WeightedChatBox { BaseWeight = 0, LuckWeight = 1, ChatBoxDataObject = Chat("Lucky") },
            };
            StatController.UpdatePlayerStat(Stat.Luck, TestOrigin.Test, 5f);

            helper.StartWeightedChat();

            // With no luck the lucky chat would weigh 0; Luck 5 makes it the only one that can be drawn.
            Assert.Equal("Lucky", ChatBoxController.CurrentChat.name);
        }

        [Fact]
        public void BunnyCreepOpensTheEggPopup()
        {
            Add<UIScreenManager>();
            Add<CreepBunnyMobItemRoll>();

            StandInPlayer.Tick(1f / 30f);

            Assert.True(UIFestiveEggPopup.EggsShown);
        }
    }
}
