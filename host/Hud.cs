// The HUD, as the scene holds it: built inactive, then woken with its fields set once the save is loaded.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
    /// <summary>
    /// The HUD: its controller and floating texts, the ability bar with its five slot buttons and the chest-discover
    /// canvas it hides, the boss summon button and ready indicator, the prompts' controller, and the buttons' pips.
    /// </summary>
    static void BuildHud()
    {
        GameObject hud = new GameObject("HUD", typeof(RectTransform));
        hud.SetActive(false);
        // Woken once the game's data is loaded: in the first frame's starts, after GameLogic's (made before it), before its parts'.
        new GameObject("HUDWaker").AddComponent<SceneWaker>().sleeping = hud;
        hud.AddComponent<UIHUDController>();
        Child(hud, "PointsHUD").AddComponent<UIPointsHUD>();

        UIAbilityScreen bar = Child(hud, "AbilityScreen").AddComponent<UIAbilityScreen>();
        bar.abilityLayoutRootCanvas = Child(bar.gameObject, "AbilityLayout").AddComponent<Canvas>();
        Canvas chests = Child(bar.gameObject, "ChestDiscover").AddComponent<Canvas>();
        chests.gameObject.AddComponent<UIChestDiscover>();
        bar.otherHideRootCanvas = new[] { chests };
        bar.abilitybuttons = new UIAbilityButton[AbilityController.MAX_ABILITY_SLOTS];
        for (int i = 0; i < bar.abilitybuttons.Length; i++)
            bar.abilitybuttons[i] = AbilitySlotButton(bar.abilityLayoutRootCanvas.gameObject, i);

        UIBossSummonButton summon = Child(hud, "BossSummonButton").AddComponent<UIBossSummonButton>();
        summon.displayRoot = Child(summon.gameObject, "Display");
        Child(hud, "BossReadyIndicator").AddComponent<UIBossReadyIndicator>().targetGameObject = Child(hud, "BossReadyPip");

        UICTAController prompts = Child(hud, "CTAController").AddComponent<UICTAController>();
        prompts.ButtonBackground = prompts.gameObject.AddComponent<Image>();
        prompts.RootTransform = (RectTransform)Child(prompts.gameObject, "Lines").transform;
        prompts.CTALinePrefab = Resources.Load<GameObject>("Prefabs/CTALine");
        UICTALine line = prompts.CTALinePrefab.AddComponent<UICTALine>();
        line.icon = Part(prompts.CTALinePrefab, "Icon").AddComponent<Image>();
        line.runicSpinRoot = Part(prompts.CTALinePrefab, "RunicSpin");
        var definitions = new List<UICTAController.ConditionalCTADefinition>();
        foreach (ConditionalCTA cta in Enum.GetValues(typeof(ConditionalCTA)))
            definitions.Add(new UICTAController.ConditionalCTADefinition { ctaType = cta, popupTitleKey = "CTA/" + cta + "_TITLE", popupBodyKey = "CTA/" + cta + "_BODY" });
        typeof(UICTAController).GetField("CTADefinitions", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(prompts, definitions);

        // The pips of the store button (the runic machine; gear or a pickaxe to buy) and of the player menu button.
        RunicMachineAvailablePip runic = Child(hud, "StoreButton").AddComponent<RunicMachineAvailablePip>();
        runic.runicImagePip = Child(runic.gameObject, "RunicPip").AddComponent<Image>();
        runic.availSprite = Resources.Load<Sprite>("Textures/HUD/RunicPipAvailable");
        runic.unavailSprite = Resources.Load<Sprite>("Textures/HUD/RunicPipUnavailable");
        StoreItemAvailablePip store = runic.gameObject.AddComponent<StoreItemAvailablePip>();
        store.useGearBuy = store.usePickaxeBuy = true;
        store.targetObject = Child(runic.gameObject, "Pip");
        SkillPointAvailablePip player = Child(hud, "PlayerMenuButton").AddComponent<SkillPointAvailablePip>();
        player.showForSkill = player.showForAbility = player.showForArtifact = true;
        player.targetGameobject = Child(player.gameObject, "Pip");
    }

    /// <summary>Wakes a part of the scene at its start, so that its parts come up with the game the starts before it loaded.</summary>
    class SceneWaker : MonoBehaviour
    {
        public GameObject sleeping;

        void Start()
        {
            sleeping.SetActive(true);
        }
    }

    /// <summary>A slot button of the ability bar: its icon, the lock, empty, stack and fill parts, its cooldown and reload effect.</summary>
    static UIAbilityButton AbilitySlotButton(GameObject layout, int index)
    {
        UIAbilityButton button = Child(layout, "AbilityButton" + index).AddComponent<UIAbilityButton>();
        GameObject root = button.gameObject;
        button.abilityIndex = index;
        button.abilityIcon = root.AddComponent<Image>();
        button.emptyIcon = Resources.Load<Sprite>("Textures/HUD/AbilityEmpty");
        button.lockRoot = Child(root, "Lock");
        button.emptyRoot = Child(root, "Empty");
        button.activeRoot = Child(root, "Active");
        button.stackRoot = Child(root, "Stack");
        button.stackableText = Child(button.stackRoot, "Text").AddComponent<TMPro.TextMeshProUGUI>();
        button.topStackRoot = Child(root, "TopStack");
        button.topStackableText = Child(button.topStackRoot, "Text").AddComponent<TMPro.TextMeshProUGUI>();
        button.percentFillRoot = Child(root, "PercentFill");
        button.percentText = Child(button.percentFillRoot, "Text").AddComponent<TMPro.TextMeshProUGUI>();
        button.percentBar = Child(button.percentFillRoot, "Bar").AddComponent<Image>();
        button.cooldownView = Child(root, "Cooldown").AddComponent<UIAbilityCooldownView>();
        button.cooldownView.cooldownRoot = Child(button.cooldownView.gameObject, "Root");
        button.cooldownView.cooldownText = Child(button.cooldownView.gameObject, "Text").AddComponent<TMPro.TextMeshProUGUI>();
        button.ReloadParticleEffect = Child(root, "Reload");
        button.ReloadParticleEffect.SetActive(false);
        return button;
    }
}
