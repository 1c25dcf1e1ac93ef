using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : SceneTest
    {
        public SaveTests()
        {
            GameData.resetData();
            GameData.biomesUnlocked[(int)Biomes.Plain] = true;
            MobileSaveSystem.ResetGame();
            GameData.loadSucceeded = false;
            GameData.audioVolume = 1f;
            BuffEventController.currentBuffStatusEffect = null;
            foreach (string timer in new[] { "IdleIncome", "PickaxePower", "PickStore" }) TimerController.Stop(timer);
        }

        string SaveFile
        {
            get { return Path.Combine(DataDir, MobileSaveSystem.SaveFileName); }
        }

        /// <summary>The scene's root objects, then one frame: GameLogic's Start loads the save.</summary>
        static void StartGame()
        {
            Add<SkillController>();
            Add<FurnaceController>();
            Add<GardenController>();
            Add<MythicalBlockController>().MythicalGameObjectsList = new System.Collections.Generic.List<MythicalItemDefinition>();
            Add<GameLogic>();
            StandInPlayer.Tick(0.01f);
        }

        /// <summary>Quits (the game saves), then drops the scene and the player's state in memory.</summary>
        static void QuitAndForget()
        {
            StandInPlayer.Quit();
            StandInPlayer.Reset();
            GameData.resetData();
            MobileSaveSystem.ResetGame();
            GameData.audioVolume = 1f;
            GameData.loadSucceeded = false;
        }

        [Fact]
        public void QuitSavesAndTheNextStartContinuesFromIt()
        {
            StartGame();
            GameData.currentPicks = 1234;
            GameData.AddBlockToInventory(BlockIndex.Dirt, 7);
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            PickaxeController.UnlockPickaxe(Pickaxe.Stone, true);
            GameData.pickaxeLevels[(int)Pickaxe.Stone] = 3;
            PickaxeController.SwitchPickaxe(Pickaxe.Stone);
            Ability potion = AbilityController.AbilityCollection[AbilityType.PPSBoostPotion];
            potion.Quantity = 4;
            int potionLevel = potion.Level, potionQuantity = potion.Quantity;
            RunicDust.Award(25, RunicDust.RunicRewardOrigins.Chest);
            Assert.True(ChestController.instance.TryAddChest(ChestSize.silver));
            GameData.audioVolume = 0.25f;
            QuitAndForget();
            Assert.Equal(0, GameData.currentPicks);

            StartGame();

            Assert.True(GameData.loadSucceeded);
            Assert.Equal(1234, GameData.currentPicks);
            Assert.Equal(7, (int)GameData.activeBlockInventory[(int)BlockIndex.Dirt]);
            Assert.True(GameData.biomesUnlocked[(int)Biomes.Desert]);
            Assert.True(PickaxeController.IsUnlocked(Pickaxe.Stone));
            Assert.Equal(3, (int)GameData.pickaxeLevels[(int)Pickaxe.Stone]);
            Assert.Equal(Pickaxe.Stone, PickaxeController.ActivePickaxe);
            potion = AbilityController.AbilityCollection[AbilityType.PPSBoostPotion];
            Assert.Equal(potionLevel, potion.Level);
            Assert.Equal(potionQuantity, potion.Quantity);
            Assert.Equal(25, RunicDust.GetCount());
            Assert.Equal(ChestSize.silver, ChestController.instance.chests[0].chestSize);
            Assert.NotEqual(ChestState.closed, ChestController.instance.chests[0].chestState);
            Assert.Equal(0.25f, GameData.audioVolume);
        }

        [Fact]
        public void ASaveChangedByHandIsRefusedAndNotOverwritten()
        {
            StartGame();
            GameData.currentPicks = 40;
            QuitAndForget();
            string text = File.ReadAllText(SaveFile);
            Assert.Contains("<CurrentPicks>40</CurrentPicks>", text);
            string tampered = text.Replace("<CurrentPicks>40</CurrentPicks>", "<CurrentPicks>99999</CurrentPicks>");
            File.WriteAllText(SaveFile, tampered);

            StartGame();

            Assert.False(GameData.loadSucceeded);
            Assert.Equal(0, GameData.currentPicks);
            StandInPlayer.Quit();
            Assert.Equal(tampered, File.ReadAllText(SaveFile));
        }

        [Fact]
        public void AnOlderSaveLoadsThroughItsMigration()
        {
            StartGame();
            GameData.biomesUnlocked[(int)Biomes.Desert] = true;
            EncryptPrefs prefs = new EncryptPrefs(true);
            // A 5.4 save: lifetime blocks were ints and first biome unlocks were not recorded.
            prefs.SaveVersion = "5.4";
            prefs.totalBlockInventory = new int[Enum.GetValues(typeof(BlockIndex)).Length];
            prefs.totalBlockInventory[(int)BlockIndex.Dirt] = 500;
            prefs.totalBlockInventoryLong = new long[0];
            prefs.biomesFirstTimeUnlocked = new bool[0];
            prefs.currentPicks = 77;
            prefs.finalHash = (string)typeof(EncryptPrefs).GetMethod("EncryptSalt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(prefs, null);
            using (FileStream stream = File.Create(SaveFile))
                new XmlSerializer(typeof(EncryptPrefs)).Serialize(stream, prefs);
            StandInPlayer.Reset();
            GameData.resetData();
            GameData.loadSucceeded = false;

            StartGame();

            Assert.True(GameData.loadSucceeded);
            Assert.Equal(77, GameData.currentPicks);
            Assert.Equal(500, GameData.totalBlockInventory[(int)BlockIndex.Dirt]);
            Assert.True(GameData.biomesUnlockedFirstTime[(int)Biomes.Desert]);
        }

        [Fact]
        public void JsonRoundTripGivesTheSameValuesAndBadBytesGiveNull()
        {
            StartGame();
            GameData.currentPicks = 321;
            GameData.pickaxeLevels[(int)Pickaxe.Wood] = 5;
            RunicDust.Award(9, RunicDust.RunicRewardOrigins.Chest);

            string json = EncryptPrefs.PrepareSaveDataForPF();
            EncryptPrefs loaded = EncryptPrefs.CreateFromJson(json);

            Assert.NotNull(loaded);
            Assert.True(EncryptPrefs.checkHash(loaded));
            Assert.Equal(321, loaded.currentPicks);
            Assert.Equal(5, loaded.pickaxeLevels[(int)Pickaxe.Wood]);
            Assert.Equal(9, loaded.runicDust);
            Assert.Equal(json, Newtonsoft.Json.JsonConvert.SerializeObject(loaded));
            Assert.Null(EncryptPrefs.CreateFromJson("{not json"));
            Assert.Null(EncryptPrefs.CreateFromBytes(Encoding.UTF8.GetBytes("<Prefs><TotalPicks>x")));
        }
    }
}
