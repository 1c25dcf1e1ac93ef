/*
 * Exercises the ability system through its UI and its timers: using an ability from the HUD bar
 * and its cooldown, the empty-slot popup, equipping, swapping, inspecting and upgrading from the
 * ability menu, timed and permanent status effects, the beast's secondaries unlocking its main
 * ability, the bar's visibility per screen, and the fire gauntlet's shards. Each test begins in
 * the constructor, which resets the static ability, status and stat state and then starts mining.
 * Time moves only through StandInPlayer.Advance and Tick, so each timing check is a chosen number
 * of seconds just before or just past a threshold. The Potion and Beast properties read entries of
 * the static AbilityController.AbilityCollection.
 */
using System.Linq;
using TMPro;
using Trisibo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Abilities from the HUD and the ability menu, and status effects.</summary>
    public class AbilityTests : SceneTest
    {
        /// <summary>
        /// The scene's screen manager, read after StartMining. Every screen, popup and menu check
        /// in these tests goes through it.
        /// </summary>
        readonly UIScreenManager screens;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. The resets
        /// come first because the controllers and beastAbilitiesActivated are static and would
        /// otherwise carry earlier tests' state into this one.
        /// </summary>
        public AbilityTests()
        {
            AbilityController.ResetAll();
            StatusEffectController.ResetAll();
            TheBeastSecondaryAbility.beastAbilitiesActivated.Clear();
            // Clears any stat modifier left under a beast secondary's type, so the TapAdder
            // baseline read in ABeastSecondarysStatModifierLastsWhileItLives starts clean.
            // BeastTypes is static, so it is already set when this instance constructor runs.
            foreach (AbilityType type in BeastTypes)
                StatController.RemoveAllStatModifiersForOrigin(type);
            StartMining();
            screens = UIScreenManager.Instance;
        }

        static Ability Potion
        {
            get { return AbilityController.AbilityCollection[AbilityType.PPSBoostPotion]; }
        }

        static Ability Beast
        {
            get { return AbilityController.AbilityCollection[AbilityType.TheBeastMainAbility]; }
        }

        /// <summary>A screen of the manager made from a scene child of that name.</summary>
        T Screen<T>(string name) where T : Component
        {
            // Child takes the manager's child of that name. It is deactivated before T is added,
            // so the screen starts hidden until screens.Show picks it.
            GameObject screen = Child(screens.gameObject, name);
            screen.SetActive(false);
            return screen.AddComponent<T>();
        }

        /// <summary>The host's ability bar, with the potion owned and equipped in slot 0 (the bar shows its open slots).</summary>
        static UIAbilityScreen AbilityBarWithThePotion()
        {
            // One copy owned is enough to equip. Replacing AbilityType.None asks for an open slot,
            // and the tests that use this helper expect slot 0 to get the potion and slot 1 to
            // stay empty.
            Potion.Quantity = 1;
            Assert.True(AbilityController.EquipAbility(AbilityType.PPSBoostPotion, AbilityType.None, false));
            return UIAbilityScreen.Instance;
        }

        [Fact]
        public void TheHudButtonUsesTheSlotsAbilityThenItCoolsDownAndIsReadyAgain()
        {
            UIAbilityButton button = AbilityBarWithThePotion().abilitybuttons[0];
            // The baseline is read before activation, so the +5 check below holds whatever other
            // modifiers are in place.
            float pps = StatController.CalculatedStats[Stat.OverallPPSPercent];

            button.Activate();

            Assert.Equal(Ability.AbilityState.InUse, Potion.CurrentAbilityState);
            // The level-1 potion adds 5 percentage points, the same 5% that the info popup's first
            // stat line shows.
            Assert.Equal(pps + 5f, StatController.CalculatedStats[Stat.OverallPPSPercent]);
            Assert.True(button.cooldownView.cooldownRoot.activeSelf);
            // 30.1 s is just past the in-use time: the boost is gone, the state turns to
            // OnCoolDown, and the button shows the full 300 s cooldown.
            StandInPlayer.Advance(30.1f);
            Assert.Equal(Ability.AbilityState.OnCoolDown, Potion.CurrentAbilityState);
            Assert.Equal(pps, StatController.CalculatedStats[Stat.OverallPPSPercent]);
            Assert.Equal("300s", button.cooldownView.cooldownText.text);

            // A use while cooling down is refused and the reason floats over the HUD.
            button.Activate();
            Assert.Equal(Ability.AbilityState.OnCoolDown, Potion.CurrentAbilityState);
            // The refusal is shown as a TextMeshProUGUI under the points HUD whose text is the
            // localized FAIL_ON_COOLDOWN_TERM.
            Assert.Contains(ResourceManager.GUI_pointsHUD.GetComponentsInChildren<TextMeshProUGUI>(), t => t.text == I2.Loc.ScriptLocalization.Get(Ability.FAIL_ON_COOLDOWN_TERM));
            // 301 s passes the 300 s cooldown, so the ability is Ready and the cooldown view
            // hides.
            StandInPlayer.Advance(301f);
            Assert.Equal(Ability.AbilityState.Ready, Potion.CurrentAbilityState);
            Assert.False(button.cooldownView.cooldownRoot.activeSelf);
        }

        [Fact]
        public void AnEmptyHudSlotsPopupOpensThePlayerMenuOnItsFirstTab()
        {
            UIAbilityButton button = AbilityBarWithThePotion().abilitybuttons[1];
            Assert.True(button.emptyRoot.activeSelf);
            UIHUDController.Instance.ToggleSettings(); // a tabbed window too, registered before the menu
            // Leaving the menu on tab 3 means the final check for index 0 proves that the popup's
            // okay path selects the first tab, not the one remembered.
            screens.Show("PlayerEquipMenu");
            screens.GetActiveScreenComponent<UITabbedWindow>().ShowTabIndex(3);
            screens.BackToRoot();

            button.Activate();

            // The empty slot's activation raises a UISimplePopup with the localized
            // ABILITY_EMPTY_TITLE, and OnOkay then opens PlayerEquipMenu.
            UISimplePopup popup = screens.GetActiveScreenComponent<UISimplePopup>();
            Assert.Equal(I2.Loc.ScriptLocalization.Get("UI_POPUP/ABILITY_EMPTY_TITLE"), popup.titleText.text);
            popup.OnOkay();
            Assert.Equal("PlayerEquipMenu", screens.GetActiveScreenName());
            Assert.Equal(0, screens.GetActiveScreenComponent<UITabbedWindow>().m_lastIndex);
        }

        /// <summary>The host scene's ability menu, opened.</summary>
        static UIAbilityTab AbilityMenu()
        {
            // The true argument also finds an inactive tab. SetActiveState(true) opens it so its
            // layouts are filled.
            UIAbilityTab tab = UnityEngine.Object.FindObjectOfType<UIAbilityTab>(true);
            tab.SetActiveState(true);
            return tab;
        }

        /// <summary>The info popup the menu's button opened (made from its prefab).</summary>
        UIAbilityInfoPopup Info
        {
            get { return screens.GetScreenComponent<UIAbilityInfoPopup>(); }
        }

        static UIAbilityButtonv3[] Buttons(LayoutGroup layout)
        {
            // Inactive children are included, so closed slots still count: the menu has
            // MAX_ABILITY_SLOTS buttons, of which only the open ones are active.
            return layout.GetComponentsInChildren<UIAbilityButtonv3>(true);
        }

        [Fact]
        public void TheMenuEquipsTheChosenAbilityIntoAnOpenSlot()
        {
            Potion.Quantity = 1;
            UIAbilityTab tab = AbilityMenu();
            UIAbilityButtonv3[] slots = Buttons(tab.equippedAbilityLayout);
            Assert.Equal(AbilityController.MAX_ABILITY_SLOTS, slots.Length);
            // Three of the five slots start open, the same pattern the HUD bar shows in
            // TheAbilityBarHidesOnThePrimaryScreensAndShowsAsManyButtonsAsSlotsAreOpen.
            Assert.Equal(new[] { true, true, true, false, false }, slots.Select(s => s.gameObject.activeSelf));
            // The beast's ability stays out of the list until it is owned.
            UIAbilityButtonv3 potionButton = Buttons(tab.scrollviewLayout).Single(b => b.gameObject.activeSelf);
            Assert.Same(Potion, potionButton.targetAbility);

            // Opening the info popup clears the potion's IsNew flag. OnEquipClick moves the tab
            // into Replacing, and the next slot click completes the equip.
            potionButton.OnButtonClick();
            Assert.Same(Potion, Info.targetAbility);
            Assert.False(Potion.IsNew);
            Info.OnEquipClick();
            Assert.Equal(UIAbilityTab.AbilityTabState.Replacing, tab.state);
            slots[1].OnButtonClick();

            // The second button was clicked, yet the potion lands in AbilitiesEquipped[0] and that
            // same button shows it, so button order and array index are not expected to match
            // here.
            Assert.Same(Potion, AbilityController.AbilitiesEquipped[0]);
            Assert.Equal(UIAbilityTab.AbilityTabState.Normal, tab.state);
            Assert.Same(Potion, slots[1].targetAbility);
        }

        [Fact]
        public void AnAbilityCoolingDownInItsSlotCannotBeSwappedOut()
        {
            Potion.Quantity = 1;
            Beast.UnlockAbility();
            // Written straight into the array and activated, so the potion is busy in slot 0 when
            // the menu tries to put the beast there.
            AbilityController.AbilitiesEquipped[0] = Potion;
            AbilityController.ActivateAbility(0, false);
            UIAbilityTab tab = AbilityMenu();
            UIAbilityButtonv3 beastButton = Buttons(tab.scrollviewLayout).Single(b => b.gameObject.activeSelf);
            Assert.Same(Beast, beastButton.targetAbility);

            beastButton.OnButtonClick();
            Info.OnEquipClick();
            Buttons(tab.equippedAbilityLayout)[0].OnButtonClick();

            // Replacing a busy ability opens the simple popup instead. Neither slot changes: the
            // beast goes neither into slot 0 nor into the free slot 1.
            Assert.Equal(UISimplePopup.PrefabScreenName, screens.GetActiveScreenName());
            Assert.Same(Potion, AbilityController.AbilitiesEquipped[0]);
            Assert.Null(AbilityController.AbilitiesEquipped[1]);

            // Once ready, the same choice swaps them.
            AbilityController.EndAbilityDurations();
            AbilityController.RefreshAllCooldowns();
            Assert.True(AbilityController.EquipAbility(AbilityType.TheBeastMainAbility, AbilityType.PPSBoostPotion, false));
            Assert.Same(Beast, AbilityController.AbilitiesEquipped[0]);
        }

        [Fact]
        public void TheInfoPopupsStatLinesShowEachStatNowAndNextThenTheCooldown()
        {
            Potion.Quantity = 1;
            UIAbilityTab tab = AbilityMenu();
            Buttons(tab.scrollviewLayout).Single(b => b.gameObject.activeSelf).OnButtonClick();

            Assert.Equal("5% <color=#00FF00FF>+5%</color>", Info.statLines[0].abilityStatValueText.text);
            Assert.Equal("300s", Info.statLines[1].abilityStatValueText.text);
            Assert.Equal("", Info.statLines[2].abilityStatValueText.text);
        }

        [Fact]
        public void AnAbilityWithEnoughCopiesLevelsUpFromItsPopup()
        {
            Potion.Quantity = 1;
            UIAbilityTab tab = AbilityMenu();
            Buttons(tab.scrollviewLayout).Single(b => b.gameObject.activeSelf).OnButtonClick();
            // With one copy no upgrade is offered, either in the popup or by HasAbilityUpgrade.
            Assert.False(Info.upgradeButtonRoot.activeSelf);
            Assert.False(AbilityController.HasAbilityUpgrade());

            Potion.Quantity = 3;
            // The popup is refreshed by hand after Quantity changes, before its upgrade button is
            // checked.
            Info.UpdateView();
            Assert.True(AbilityController.HasAbilityUpgrade());
            Assert.True(Info.upgradeButtonRoot.activeSelf);
            Info.OnUpgradeClick();

            // Level 2 doubles the boost to 10%. "1/4" means the upgrade spent two of the three
            // copies and the next level needs four, so the second click at 1/4 changes nothing.
            Assert.Equal(2, Potion.Level);
            Assert.Equal(10f, Potion.GetAbilityStatTypeValue(AbilityStatType.PPSBoostPercent));
            Assert.Equal("1/4", Info.quantityText.text);
            Info.OnUpgradeClick();
            Assert.Equal(2, Potion.Level);
        }

        [Fact]
        public void TheOcelotsTimedStatusEndsAndItsStatusObjectGoesWithIt()
        {
            Add<AssetManager>();
            GameObject controllerObject = new GameObject("PersistentGameObjects");
            controllerObject.SetActive(false);
            // Cleared before the new controller is added, so a controller kept from an earlier
            // test is not the one used.
            PersistentGameObjectController.Instance = null;
            PersistentGameObjectController controller = controllerObject.AddComponent<PersistentGameObjectController>();
            var holder = new PersistentGameObjectController.StatusToGameObjectHolder();
            holder.statusSource = StatusSource.OcelotCritBuff;
            // The holder links the ocelot's crit status to an effect prefab loaded through the
            // AssetManager added above.
            holder.gameObjectPrefabForStatus = new DelayedAsset("Mobs/Ocelot/OcelotCritEffect", typeof(GameObject));
            controller.statusGameObjectList.Add(holder);
            // The controller is activated only once its list holds the ocelot's entry.
            controllerObject.SetActive(true);
            GameObject ocelot = new GameObject("Ocelot");
            ocelot.AddComponent<OcelotActivated>();

            // 1.1 s after the ocelot appears, the buff is on and the controller has spawned its
            // effect object.
            StandInPlayer.Advance(1.1f);
            Assert.True(StatusEffectController.IsStatusEffectActive(StatusSource.OcelotCritBuff));
            Assert.NotNull(holder.gameObjectInstance);
            GameObject spawned = holder.gameObjectInstance;

            StandInPlayer.Advance(14.5f);
            Assert.False(StatusEffectController.IsStatusEffectActive(StatusSource.OcelotCritBuff));
            // 15.6 s in, the buff has ended and the ocelot object is destroyed. A Unity Object
            // compares equal to null once destroyed, which is why == is used rather than
            // Assert.Null.
            Assert.True(ocelot == null);
            // One more 1.1 s step and the controller has destroyed the effect it spawned and
            // cleared the holder.
            StandInPlayer.Advance(1.1f);
            Assert.Null(holder.gameObjectInstance);
            Assert.True(spawned == null);
        }

        [Fact]
        public void APermanentStatusLastsUntilItIsRemoved()
        {
            StatusEffectHelper helper = Add<StatusEffectHelper>();
            helper.statusSource = StatusSource.OcelotCritBuff;

            helper.SetPermanentStatusEffect();
            StandInPlayer.Advance(60f);
            Assert.True(StatusEffectController.IsStatusEffectActive(StatusSource.OcelotCritBuff));
            // A permanent status is not put in the countdown list, so 60 s passes without ending
            // it. Only RemovePermanentStatusEffect does.
            Assert.Empty(StatusEffectController.statusEffectsBeingCountedDown);
            helper.RemovePermanentStatusEffect();
            Assert.False(StatusEffectController.IsStatusEffectActive(StatusSource.OcelotCritBuff));

            // A 3 s status is still on at 2.5 s and gone at 3.5 s.
            helper.ApplyStatus(3);
            StandInPlayer.Advance(2.5f);
            Assert.True(StatusEffectController.IsStatusEffectActive(StatusSource.OcelotCritBuff));
            StandInPlayer.Advance(1f);
            Assert.False(StatusEffectController.IsStatusEffectActive(StatusSource.OcelotCritBuff));
        }
    
        // Beast and the ability bar
        static readonly AbilityType[] BeastTypes =
        {
            AbilityType.LightningStrike, AbilityType.Bucket, AbilityType.GasCompressor, AbilityType.EnchantSpell, AbilityType.PowerMonkey
        };

        static TheBeastSecondaryAbility BeastSecondary(AbilityType type)
        {
            // Each secondary is a new scene object that adds 2 to TapAdder while it exists, tagged
            // with its kind.
            TheBeastSecondaryAbility secondary = new GameObject("BeastSecondary" + type).AddComponent<TheBeastSecondaryAbility>();
            secondary.abilityType = type;
            secondary.statToAffect = Stat.TapAdder;
            secondary.value = 2f;
            return secondary;
        }

        [Fact]
        public void ABeastSecondarysStatModifierLastsWhileItLives()
        {
            CameraEffect camera = Add<CameraEffect>();
            // The aura filter is the camera effect the secondary turns on and off.
            camera.cameraFilterSecondaryBeastEffect = Child<CameraFilterPack_Vision_Aura>(camera.gameObject, "Aura");
            float tap = StatController.CalculatedStats[Stat.TapAdder];

            TheBeastSecondaryAbility secondary = BeastSecondary(AbilityType.Bucket);
            StandInPlayer.Advance(10f);
            Assert.Equal(tap + 2f, StatController.CalculatedStats[Stat.TapAdder]);
            Assert.True(camera.cameraFilterSecondaryBeastEffect.enabled);
            Assert.Equal(new[] { AbilityType.Bucket }, TheBeastSecondaryAbility.beastAbilitiesActivated);

            Object.Destroy(secondary.gameObject);
            // Destruction is not immediate: one short Tick lets the secondary's removal drop its
            // modifier, the filter and its entry.
            StandInPlayer.Tick(0.01f);
            Assert.Equal(tap, StatController.CalculatedStats[Stat.TapAdder]);
            Assert.False(camera.cameraFilterSecondaryBeastEffect.enabled);
            Assert.Empty(TheBeastSecondaryAbility.beastAbilitiesActivated);
        }

        [Fact]
        public void FiveBeastSecondariesUnlockTheMainAbilityIntoSlotTwo()
        {
            Add<CameraEffect>();
            UIAbilityScreen bar = UIAbilityScreen.Instance;
            Potion.Quantity = 1;
            AbilityController.AbilitiesEquipped[0] = Potion;
            // The potion is busy, so the check at the end shows that unlocking the beast also
            // returns it to Ready.
            AbilityController.ActivateAbility(0, false);

            // Four kinds, one of them twice, are not yet five.
            foreach (AbilityType type in BeastTypes.Take(4).Concat(new[] { AbilityType.Bucket }))
                BeastSecondary(type);
            StandInPlayer.Tick(0.01f);
            Assert.False(Beast.IsUnlocked());
            Assert.Same(Potion, AbilityController.AbilitiesEquipped[0]);

            BeastSecondary(BeastTypes[4]);
            StandInPlayer.Tick(0.01f);

            Assert.True(Beast.IsUnlocked());
            // Unlocking clears every slot and puts the beast in index 2.
            Assert.Equal(new Ability[] { null, null, Beast, null, null }, AbilityController.AbilitiesEquipped);
            Assert.Equal(Ability.AbilityState.Ready, Potion.CurrentAbilityState);
            // The HUD's buttons show the new loadout: slot 0 empty, slot 2 the beast's ability.
            Assert.True(bar.abilitybuttons[0].emptyRoot.activeSelf);
            Assert.Same(Beast.AbilityIcon, bar.abilitybuttons[2].abilityIcon.sprite);
            Assert.False(bar.abilitybuttons[2].emptyRoot.activeSelf);
        }

        [Fact]
        public void TheAbilityBarHidesOnThePrimaryScreensAndShowsAsManyButtonsAsSlotsAreOpen()
        {
            UIAbilityScreen bar = UIAbilityScreen.Instance;
            Screen<UIScreenManager.UIScreen>("StoreScreen");
            Screen<UIScreenManager.UIScreen>("PickaxeScreen");
            UIScreenManager.UIScreen modal = Screen<UIScreenManager.UIScreen>("ModalScreen");
            modal.isModal = true;

            // With nothing equipped no button shows; one equipped shows every open slot.
            Assert.All(bar.abilitybuttons, b => Assert.False(b.gameObject.activeSelf));
            Assert.False(bar.abilityLayoutRootCanvas.enabled);
            Potion.UnlockAbility();
            Assert.True(AbilityController.EquipAbility(AbilityType.PPSBoostPotion, AbilityType.None, false));
            Assert.Equal(new[] { true, true, true, false, false }, bar.abilitybuttons.Select(b => b.gameObject.activeSelf));
            AbilityController.AddAbilitySlot(AbilityController.OriginSlot.EnderPearls);
            // The EnderPearls slot opens a fourth button, so three open slots become four.
            Assert.Equal(new[] { true, true, true, true, false }, bar.abilitybuttons.Select(b => b.gameObject.activeSelf));

            // Showing the pickaxe screen and then a modal over it keeps the bar shown. The store
            // screen hides both the bar's canvas and the first other canvas it controls.
            screens.Show("PickaxeScreen");
            Assert.True(bar.abilityLayoutRootCanvas.enabled);
            Assert.True(bar.otherHideRootCanvas[0].enabled);
            screens.Show("ModalScreen");
            Assert.True(bar.abilityLayoutRootCanvas.enabled);
            screens.Show("StoreScreen");
            Assert.False(bar.abilityLayoutRootCanvas.enabled);
            Assert.False(bar.otherHideRootCanvas[0].enabled);

            // A destroyed bar follows the slots no more.
            Object.Destroy(bar.gameObject);
            StandInPlayer.Tick(0.01f);
            // After the bar is destroyed and a tick has passed, a new RunicSubscription slot
            // leaves the old button states at four shown, not five.
            AbilityController.AddAbilitySlot(AbilityController.OriginSlot.RunicSubscription);
            Assert.Equal(new[] { true, true, true, true, false }, bar.abilitybuttons.Select(b => b.gameObject.activeSelf));
        }

        // Mythical machines
        [Fact]
        public void TheGauntletsShardCutsTheCooldownOfAnAbilityCoolingDown()
        {
            UIAbilityScreen bar = UIAbilityScreen.Instance;
            Potion.UnlockAbility();
            Potion.Quantity = 1;
            AbilityController.AbilitiesEquipped[0] = Potion;

            // The saved gauntlet at level 3: its machine is put in the scene.
            MythicalBlockController.DeserializeMythicItems(new System.Collections.Generic.List<MythicalStruct>
            {
                new MythicalStruct { Type = MythicalPPSItemType.FabledGuantletOfFire, Level = 3 }
            });
            // 5.1 s lets the restored level-3 gauntlet act. With nothing cooling down it spawns no
            // shard, which is a HealthHelper.
            StandInPlayer.Advance(5.1f);
            // Nothing is cooling down: no shard.
            Assert.Empty(Object.FindObjectsOfType<HealthHelper>());

            AbilityController.ActivateAbility(0, false);
            // 40 s is past the 30 s in use, so the potion is cooling down and exactly one shard
            // has spawned.
            StandInPlayer.Advance(40f);
            Assert.Equal(Ability.AbilityState.OnCoolDown, Potion.CurrentAbilityState);
            HealthHelper spawned = Object.FindObjectsOfType<HealthHelper>().Single();
            int cooldown = Potion.CoolDown;

            spawned.DecrementHealth(1);

            // 5 s per shard plus the gauntlet's level 3.
            Assert.Equal(cooldown - 8, Potion.CoolDown);
            // Breaking the shard shows slot 0's reload effect, which is gone again 5.1 s later.
            Assert.True(bar.abilitybuttons[0].ReloadParticleEffect.activeSelf);
            StandInPlayer.Advance(5.1f);
            Assert.False(bar.abilitybuttons[0].ReloadParticleEffect.activeSelf);

            // Gone, the gauntlet spawns no more shards.
            Object.Destroy(Object.FindObjectOfType<GuantletOfFireScript>().gameObject);
            StandInPlayer.Advance(40f);
            Assert.Empty(Object.FindObjectsOfType<HealthHelper>());
        }

        [Fact]
        public void AStatLineShowsTheNextLevelsGainOnlyWhenAnUpgradeIsPossible()
        {
            var line = Add<AbilityStatLine>();
            // Part gives the line its name text, value text, localizer and background image.
            line.abilityStatNameText = Part<TextMeshProUGUI>(line);
            line.abilityStatValueText = Part<TextMeshProUGUI>(line);
            line.abilityStatNameTextLoc = line.abilityStatNameText.gameObject.AddComponent<I2.Loc.Localize>();
            line.backgroundImage = Part<UnityEngine.UI.Image>(line);

            // Arguments are stat type, current 5, next 10 and two flags. With the first flag true
            // the gain (10 − 5 = +5%) is shown in green; false shows only "5%"; zero values give
            // an empty string.
            line.SetupView(AbilityStatType.PPSBoostPercent, 5f, 10f, true, true);
            Assert.Equal("5% <color=#00FF00FF>+5%</color>", line.abilityStatValueText.text);
            line.SetupView(AbilityStatType.PPSBoostPercent, 5f, 10f, false, true);
            Assert.Equal("5%", line.abilityStatValueText.text);
            line.SetupView(AbilityStatType.PPSBoostPercent, 0f, 0f, false, true);
            Assert.Equal("", line.abilityStatValueText.text);
        }
    }
}
