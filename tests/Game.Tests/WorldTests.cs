/*
 * Checks the game's world effects and scene helpers by building each component in a scene, driving
 * time with StandInPlayer, and asserting on inventory counts, active states and static controller
 * values. The constructor resets the static game state each test relies on, and the explicit
 * Dispose destroys every scene object and resets that state again, so tests do not see each
 * other's changes. Tick runs one short frame so Unity start-up and deferred destroys take effect.
 * Advance moves time forward far enough for delayed effects, timers and coroutines to finish.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The world effects and scene helpers: explosions, the glass pickaxe, pools, helpers, mythical machines.</summary>
    public class WorldTests : SceneTest, System.IDisposable
    {
        public WorldTests()
        {
            // A new array of the same length starts every block count at zero, so later asserts
            // can compare held counts with exact break counts.
            GameData.activeBlockInventory = new ObscuredInt[GameData.activeBlockInventory.Length];
            GameData.pickaxesUnlocked[(int)Pickaxe.Retro] = false;
            GameData.pickaxeLevels[(int)Pickaxe.Retro] = 0;
            GameData.gfxQualitySetting = 0;
            PickaxeController.SwitchPickaxe(Pickaxe.Wood);
            PickaxePowerController.ResetProgressionAndPower();
            // A fixed seed makes the random block choices repeat from run to run.
            ResourceManager.rand = new System.Random(5);
            ResourceManager.OceanBiomeEffect = null;
            ResourceManager.BlockExplosionPool.Clear();
            MythicalBlockController.MythicalItemDefinitions = null;
            PrestigeController.Level = 0;
            BiomeController.SetBiome(Biomes.Plain);
        }

        /// <summary>
        /// The scene's objects are destroyed (so their static event handlers go) and the static
        /// state these tests change is put back before the next test.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            // Passing true also finds inactive objects, so hidden effects and pooled objects are
            // cleared as well.
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>(true))
                Object.Destroy(behaviour.gameObject);
            // Object.Destroy is deferred to the end of the frame, so one tick is needed before any
            // static handlers are actually gone.
            StandInPlayer.Tick(0.01f);
            // The glass test ends the power without the timer that would cool it down.
            typeof(PickaxePowerController).GetProperty("CurrentCooldown").SetValue(null, 0f);
            // Returning to Charging and stopping the named timer leaves no power cycle running
            // into the next test.
            PickaxePowerController.SetState(PickaxePowerController.PowerState.Charging);
            TimerController.Stop("PickaxePower");
            MythicalBlockController.MythicalItemDefinitions = null;
            PrestigeController.Level = 0;
            ResourceManager.rainEffects = new Behaviour[0];
            GameData.gfxQualitySetting = 0;
            GameData.loadSucceeded = false;
            HoverOverHelper.hoverOverPrefabSpawned = null;
            PickaxeController.SwitchPickaxe(Pickaxe.Wood);
            // A plain Dispose call cannot reach this explicit interface method, so it calls the
            // class's other Dispose rather than recursing.
            Dispose();
        }

        /// <summary>
        /// Creates the inventory pop-up and ticks once so it is set up before any block is gained;
        /// the explosion test counts its children as feed lines.
        /// </summary>
        static UIInventoryPop Pops()
        {
            UIInventoryPop pop = Add<UIInventoryPop>();
            StandInPlayer.Tick(0.01f);
            return pop;
        }

        /// <summary>
        /// Reads the held count for one block type straight from the active inventory.
        /// </summary>
        static int Held(BlockIndex block)
        {
            return GameData.activeBlockInventory[(int)block];
        }

        [Fact]
        public void ExplosionBreaksItsBlocksAndShowsOneFeedLinePerType()
        {
            UIInventoryPop pop = Pops();
            var broken = new List<BlockIndex>();
            System.Action<BlockIndex> seen = b => broken.Add(b);
            BlockLevelManager.Instance.OnBlockBreak += seen;
            ExplodeBlocks explode = Add<ExplodeBlocks>();
            explode.DelayExplodeSeconds = 0.5f;
            explode.BlocksToBreak = 6;

            // The delay is 0.5 s, so nothing may break by 0.3 s; by 1.8 s in total all six breaks
            // must have happened.
            StandInPlayer.Advance(0.3f);
            Assert.Empty(broken);
            StandInPlayer.Advance(1.5f);
            // The handler is removed before asserting, so a failed assert cannot leave it attached
            // to the shared manager.
            BlockLevelManager.Instance.OnBlockBreak -= seen;

            Assert.Equal(6, broken.Count);
            var types = broken.Distinct().ToList();
            foreach (BlockIndex type in types)
                Assert.Equal(broken.Count(b => b == type), Held(type));
            // Several breaks of the same type share one line, so the pop-up has exactly as many
            // children as there are distinct types.
            Assert.Equal(types.Count, pop.transform.childCount);
        }

        [Fact]
        public void GlassPickaxeBreaksIntoGlassBlocksAndIsRestoredAfterThePower()
        {
            Pops();
            Texture whole = new Texture2D(1, 1);
            Texture broken = new Texture2D(1, 1);
            GameObject pickaxe = new GameObject("GlassPickaxe");
            Renderer renderer = pickaxe.AddComponent<MeshRenderer>();
            renderer.material.mainTexture = whole;
            glassPickaxe glass = pickaxe.AddComponent<glassPickaxe>();
            glass.GlassParticleSystem = new GameObject("Shards").AddComponent<ParticleSystem>();
            // The broken texture is set through reflection on a non-public instance field, which
            // the test cannot assign directly.
            typeof(glassPickaxe).GetField("glassBreakTexture", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(glass, broken);
            // The camera shaker is added before the first tick so the glass effect can find one
            // when it runs.
            new GameObject("Shaker").AddComponent<EZCameraShake.CameraShaker>();
            StandInPlayer.Tick(0.01f);

            PickaxePowerController.SetState(PickaxePowerController.PowerState.Active);
            // After 1 s of active power no glass has been gained yet; by 3.5 s ten glass blocks
            // are held and the pickaxe shows the broken texture.
            StandInPlayer.Advance(1f);
            Assert.Equal(0, Held(BlockIndex.Glass));
            StandInPlayer.Advance(2.5f);
            Assert.Equal(10, Held(BlockIndex.Glass));
            Assert.Same(broken, renderer.material.mainTexture);

            PickaxePowerController.SetState(PickaxePowerController.PowerState.End);
            // Four seconds after the power ends the broken texture is still shown; only after a
            // further 1.5 s is the whole texture back.
            StandInPlayer.Advance(4f);
            Assert.Same(broken, renderer.material.mainTexture);
            StandInPlayer.Advance(1.5f);
            Assert.Same(whole, renderer.material.mainTexture);
        }

        [Fact]
        public void BlockBreakEffectGoesBackToThePoolAfterItsTime()
        {
            GameObject effectObject = new GameObject("BlockBreakEffect");
            BlockBreakEffect effect = effectObject.AddComponent<BlockBreakEffect>();
            effect.enchantPositionTransforms = new List<Transform>();
            // The enchant ability is added only when absent, so an entry another test placed in
            // the shared collection is kept.
            if (!AbilityController.AbilityCollection.ContainsKey(AbilityType.EnchantSpell))
                AbilityController.AbilityCollection[AbilityType.EnchantSpell] = new EnchantSpell(60, AbilityType.EnchantSpell);
            Rigidbody piece = new GameObject("Piece").AddComponent<Rigidbody>();
            // The piece gets a velocity so starting the animation has a moving body to reset and
            // show.
            piece.velocity = new Vector3(3f, 3f, 3f);
            effect.kidletteBodies.Add(piece);
            StandInPlayer.Tick(0.01f);

            effect.startAnimation();
            Assert.True(piece.gameObject.activeSelf);
            // At 2 s the effect is still active; by 3 s it has been turned off and returned to the
            // pool.
            StandInPlayer.Advance(2f);
            Assert.True(effectObject.activeSelf);
            StandInPlayer.Advance(1f);
            Assert.False(effectObject.activeSelf);
            // The constructor cleared the pool, so this entry can only come from this effect
            // returning itself.
            Assert.Contains(effectObject, ResourceManager.BlockExplosionPool);
        }

        [Fact]
        public void OceanBiomeChangeMakesTheOceanEffectOnceAndSwitchesTheBiome()
        {
            // Ocean is unlocked first so the biome change is allowed to go ahead.
            GameData.biomesUnlocked[(int)Biomes.Ocean] = true;
            psBiomeChange change = Add<psBiomeChange>();
            change.biomePS = new GameObject("BiomePS").AddComponent<ParticleSystem>();
            StandInPlayer.Tick(0.01f);

            change.changeBiome(Biomes.Ocean);
            StandInPlayer.Advance(1f);
            GameObject effect = ResourceManager.OceanBiomeEffect;
            Assert.NotNull(effect);
            Assert.Equal(Biomes.Ocean, BiomeController.CurrentBiome.biomeLocation);

            // A second change to the same biome must reuse the stored ocean effect, not create a
            // second one.
            change.changeBiome(Biomes.Ocean);
            StandInPlayer.Advance(1f);
            Assert.Same(effect, ResourceManager.OceanBiomeEffect);
        }

        [Fact]
        public void SparkleStaysOffUntilTheSaveHasLoaded()
        {
            psSparkle sparkle = Add<psSparkle>();
            sparkle.particleSystemSparkle = new GameObject("Sparkle").AddComponent<ParticleSystem>();
            sparkle.glowParticleSystemSparkle = new GameObject("Glow").AddComponent<ParticleSystem>();
            StandInPlayer.Tick(0.01f);
            // A rare block (its resource has no sparkle colours, so a shown sparkle stays as it is).
            BiomeController.CurrentBiome.currentBlock = new Block { BlockType = BlockIndex.Pumpkin };
            // With the load flag off, a block material update must hide the sparkle.
            GameData.loadSucceeded = false;

            BiomeController.SignalBlockMaterialUpdate();
            Assert.False(sparkle.particleSystemSparkle.gameObject.activeSelf);

            // The sparkle is forced on first, so the second check shows that a loaded save leaves
            // a shown sparkle in place rather than hiding it.
            sparkle.particleSystemSparkle.gameObject.SetActive(true);
            GameData.loadSucceeded = true;
            BiomeController.SignalBlockMaterialUpdate();
            Assert.True(sparkle.particleSystemSparkle.gameObject.activeSelf);
        }

        [Fact]
        public void PickaxeHelperUnlocksAndTakesItsPickaxeAndTheGlowFollowsTheHud()
        {
            mainGUI hud = Add<mainGUI>();
            PickaxeHelper helper = Add<PickaxeHelper>();
            // Retro was locked and set to level 0 in the constructor, so the switch must unlock it
            // as well as select it.
            helper.PickaxeToSwitchTo = Pickaxe.Retro;
            StandInPlayer.Tick(0.01f);

            helper.SwitchToPickaxe();

            Assert.True(PickaxeController.IsUnlocked(Pickaxe.Retro));
            Assert.Equal(Pickaxe.Retro, PickaxeController.ActivePickaxe);
            StandInPlayer.Advance(0.4f);
            // After 0.4 s the HUD glow value follows a 0-to-1 ping-pong of the current time.
            Assert.Equal(Mathf.PingPong(Time.time, 1f), hud.GlowAlphaLerp);
        }

        [Fact]
        public void AlienPickaxeRainFollowsTheQualityAndStopsWithIt()
        {
            Behaviour rain = new GameObject("Rain").AddComponent<Light>();
            ResourceManager.rainEffects = new Behaviour[] { rain };
            AlienPickaxeEffectScript alien = Add<AlienPickaxeEffectScript>();
            // At quality 0, set by the constructor, the script leaves the rain turned off once it
            // starts.
            StandInPlayer.Tick(0.01f);
            Assert.False(rain.enabled);

            // Raising the quality to 2 turns the rain on at once, without another tick, so the
            // script reacts to the setting change itself.
            GameData.gfxQualitySetting = 2;
            Assert.True(rain.enabled);

            Object.Destroy(alien.gameObject);
            // After the script is destroyed the rain is off and later quality changes no longer
            // reach it.
            StandInPlayer.Tick(0.01f);
            Assert.False(rain.enabled);
            GameData.gfxQualitySetting = 1;
            Assert.False(rain.enabled);
        }

        [Fact]
        public void CameraHelperSwitchesItsCameraAndRestoresItOnDestroy()
        {
            Camera mob = CameraController.GetCameraOfType(CameraController.CameraType.Mob);
            // The Mob camera is enabled first so both the switch-off and the restore on destroy
            // can be seen.
            mob.enabled = true;
            CameraHelper helper = Add<CameraHelper>();
            helper.cameraTypeToUse = CameraController.CameraType.Mob;
            StandInPlayer.Tick(0.01f);

            helper.SetStateOfCamera(false);
            Assert.False(mob.enabled);

            Object.Destroy(helper.gameObject);
            StandInPlayer.Tick(0.01f);
            Assert.True(mob.enabled);
        }

        [Fact]
        public void InputHelperFiresOnItsKeyOnlyWhileNoScreenIsOpen()
        {
            UIScreenManager screens = Add<UIScreenManager>();
            InputHelper helper = Add<InputHelper>();
            helper.KeyCodeToActivate = KeyCode.Space;
            helper.OnKeyDownEvent = new UnityEngine.Events.UnityEvent();
            int fired = 0;
            helper.OnKeyDownEvent.AddListener(() => fired++);
            StandInPlayer.Tick(0.01f);

            Input.Press(KeyCode.Space);
            StandInPlayer.Tick(0.01f);
            Input.Release(KeyCode.Space);
            Assert.Equal(1, fired);

            // While a click-block source is registered, the same key press must not fire the
            // event; the count stays at one.
            screens.RegisterClickBlockSource("popup");
            Input.Press(KeyCode.Space);
            StandInPlayer.Tick(0.01f);
            Input.Release(KeyCode.Space);
            // The source is removed again so the shared screen manager does not block input in
            // later code.
            screens.UnregisterClickBlockSource("popup");
            Assert.Equal(1, fired);
        }

        [Fact]
        public void AudioPoolChildFollowsTheOceanThePitchAndTheRetroPickaxe()
        {
            GameObject child = new GameObject("AudioChild");
            // The child stays inactive while its private fields are set through reflection, so its
            // enable-time code sees them when it is activated.
            child.SetActive(false);
            AudioSource source = child.AddComponent<AudioSource>();
            Bitcrusher crusher = child.AddComponent<Bitcrusher>();
            AudioPoolChildScript script = child.AddComponent<AudioPoolChildScript>();
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            typeof(AudioPoolChildScript).GetField("ThisAudioSource", flags).SetValue(script, source);
            typeof(AudioPoolChildScript).GetField("BitCrusherScript", flags).SetValue(script, crusher);
            typeof(AudioPoolChildScript).GetField("OceanVolume", flags).SetValue(script, 0.3f);
            child.SetActive(true);
            StandInPlayer.Tick(0.01f);
            Assert.False(crusher.enabled);

            GameObject ocean = Add<OceanEffectScript>().gameObject;
            // While an ocean effect exists the source uses the ocean volume of 0.3; turning the
            // ocean off puts it back to 1.
            Assert.Equal(0.3f, source.volume);
            ocean.SetActive(false);
            Assert.Equal(1f, source.volume);

            AudioManager.SetPitch(0.5f);
            Assert.Equal(0.5f, source.pitch);

            // Selecting the Retro pickaxe turns the bitcrusher on for this child.
            PickaxeGO_Controller.setActivePickaxe(Pickaxe.Retro, true, false, false);
            Assert.True(crusher.enabled);

            // A destroyed child hears no more of the pitch.
            Object.Destroy(child);
            StandInPlayer.Tick(0.01f);
            AudioManager.SetPitch(0.8f);
            // The pitch stays at 0.5 after the change to 0.8, since a destroyed child no longer
            // follows pitch changes.
            Assert.Equal(0.5f, source.pitch);
        }

        [Fact]
        public void InventoryRowShowsItsBlocksAndHidesEmptySlots()
        {
            GameData.activeBlockInventory[(int)BlockIndex.Glass] = 7;
            BlockItemDisplayScrollRow row = Add<BlockItemDisplayScrollRow>();
            row.itemDisplays = new List<UIBlockWidget>();
            for (int i = 0; i < 3; i++)
            {
                UIBlockWidget widget = Add<UIBlockWidget>();
                widget.countText = new GameObject("Count").AddComponent<TMPro.TextMeshProUGUI>();
                row.itemDisplays.Add(widget);
            }
            var items = new EnhancedUI.SmallList<BaseCellData>();
            items.Add(new BlockHeaderData());
            items.Add(new BlockCellData { blockDefinition = BlockIndex.Glass });
            var section = new SectionData();
            // The section lists the Glass cell, index 1, before the header, index 0, so only one
            // slot has block data to show.
            section.itemIndexes.Add(1);
            section.itemIndexes.Add(0);

            // Rendering starts at item 0 with this section; the Glass cell fills the first widget
            // with its held count of 7 and the unused widgets are hidden.
            row.SetData(ref items, 0, section, null);

            Assert.True(row.itemDisplays[0].gameObject.activeSelf);
            Assert.Equal("7", row.itemDisplays[0].countText.text);
            Assert.False(row.itemDisplays[1].gameObject.activeSelf);
            Assert.False(row.itemDisplays[2].gameObject.activeSelf);
        }

        [Fact]
        public void BlockTrackerTakesOnlyTheBiomesBlockAndNoMoreThanHeld()
        {
            BlockIndex plainBlock = GameBalance.gameBalance.BiomeDef[Biomes.Plain].Keys.First();
            // The other block is the first enum value that has no entry in the Plain biome
            // definitions.
            BlockIndex other = System.Enum.GetValues(typeof(BlockIndex)).Cast<BlockIndex>().First(b => !GameBalance.gameBalance.BiomeDef[Biomes.Plain].ContainsKey(b));
            GameData.activeBlockInventory[(int)plainBlock] = 5;
            GameData.activeBlockInventory[(int)other] = 5;
            BlockTrackerHelper tracker = Add<BlockTrackerHelper>();
            tracker.biome = Biomes.Plain;
            tracker.blockIndex = plainBlock;
            tracker.amountToTrack = 3;

            // With 5 held and 3 tracked, the first removal leaves 2 and the second removes only
            // the remaining 2, reaching 0, not going negative.
            tracker.RemoveBlockFromBiome();
            Assert.Equal(2, Held(plainBlock));
            tracker.RemoveBlockFromBiome();
            Assert.Equal(0, Held(plainBlock));

            tracker.blockIndex = other;
            // A block outside the tracker's biome is left untouched at 5.
            tracker.RemoveBlockFromBiome();
            Assert.Equal(5, Held(other));
        }

        [Fact]
        public void UpgradingTheContraptionSpawnsItLevelsItToThePrestigeAndAwardsPearls()
        {
            // Mining is started so the mythical item definitions are loaded before they are
            // checked.
            StartMining();
            // Without a prestige, no machine can go up a level.
            Assert.All(MythicalBlockController.MythicalItemDefinitions.Keys, t => Assert.False(MythicalBlockController.CanUpgradeItem(t)));
            PrestigeController.Level = 1;
            EnderPearls.GetCountAndHash(out int pearlsBefore, out string unused);
            // The PPS is recomputed first so the later increase is measured against a current
            // value.
            GameData.updatePPS();
            double ppsBefore = GameData.rawPPS;

            MythicalBlockController.UpgradeMythicItem(MythicalPPSItemType.LegendaryContraptionOfTheEnd);
            // Two upgrades are requested at prestige 1, and the level must end at 1.
            MythicalBlockController.UpgradeMythicItem(MythicalPPSItemType.LegendaryContraptionOfTheEnd);
            // Three seconds give the machine time to spawn its object before it is checked.
            StandInPlayer.Advance(3f);

            MythicalItemDefinition definition = MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.LegendaryContraptionOfTheEnd];
            Assert.True(definition.isGameObjectActivated);
            Assert.Equal(1, definition.playerData.Level);
            Assert.True(GameData.rawPPS > ppsBefore);
            EnderPearls.GetCountAndHash(out int pearlsAfter, out unused);
            // The upgrade awards exactly one pearl, read back through the count-and-hash accessor.
            Assert.Equal(pearlsBefore + 1, pearlsAfter);
        }
    

        [Fact]
        public void HoverHelperShowsTheSharedTooltipWithItsTermAndHidesIt()
        {
            // The shared tooltip is a static, so it is cleared so this test's helpers spawn a
            // fresh one.
            HoverOverHelper.hoverOverPrefabSpawned = null;
            Add<UIMainCanvas>();
            GameObject prefab = new GameObject("HoverOver", typeof(RectTransform));
            prefab.SetActive(false);
            HoverOver hover = prefab.AddComponent<HoverOver>();
            hover.textMesh = prefab.AddComponent<TMPro.TextMeshProUGUI>();
            hover.text = prefab.AddComponent<I2.Loc.Localize>();
            hover.rectTransform = (RectTransform)prefab.transform;
            hover.defaultSizeDelta = new Vector2(100f, 40f);
            hover.defaultFontSize = 20f;
            HoverOverHelper first = Add<HoverOverHelper>();
            first.hoverOverPrefab = prefab;
            first.TermID = "BiomeRequirements.Desert";
            HoverOverHelper second = Add<HoverOverHelper>();
            second.hoverOverPrefab = prefab;
            second.TermID = "BiomeRequirements.Snow";
            // After one tick both helpers share a single spawned copy of the prefab, which starts
            // hidden.
            StandInPlayer.Tick(0.01f);
            HoverOver shared = HoverOverHelper.hoverOverPrefabSpawned;
            Assert.NotSame(hover, shared);
            Assert.False(shared.gameObject.activeSelf);

            second.SetHover(true);
            Assert.True(shared.gameObject.activeSelf);
            // Hovering the second helper shows the shared tooltip with that helper's term and does
            // not spawn another copy.
            Assert.Equal("BiomeRequirements.Snow", shared.text.Term);
            Assert.Same(shared, HoverOverHelper.hoverOverPrefabSpawned);

            second.SetHover(false);
            Assert.False(shared.gameObject.activeSelf);
        }
    

        [Fact]
        public void GiftOfConquerorOpensThePremiumChestThenTheEnderChest()
        {
            // A chest controller must exist and start before chests can be opened.
            Add<ChestController>();
            StandInPlayer.Tick(0.01f);
            int premium = GameData.chestsOpened[(int)ChestSize.supermagical_premium];
            int ender = GameData.chestsOpened[(int)ChestSize.ender];
            MythicalBlockController.GiftOfConquerorPending = true;

            // The premium chest is opened at once and the pending flag cleared, while the ender
            // chest waits until the next frame.
            MythicalBlockController.AwardChestsForGiftOfConqueror();
            Assert.False(MythicalBlockController.GiftOfConquerorPending);
            Assert.Equal(premium + 1, GameData.chestsOpened[(int)ChestSize.supermagical_premium]);
            Assert.Equal(ender, GameData.chestsOpened[(int)ChestSize.ender]);

            StandInPlayer.Tick(0.01f);
            Assert.Equal(ender + 1, GameData.chestsOpened[(int)ChestSize.ender]);
        }
    }
}
