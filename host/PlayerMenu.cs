// The player menu: the PlayerEquipMenu window with its tabs, and the settings window.
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// The player menu, as the scene holds it: a screen of the manager (found by its name), a tabbed
    /// window whose arrow points at the chosen tab's button, holding the tabs; the first is the ability
    /// tab (an empty ability slot opens the menu on it), the artifact tab is the third (its arrow button 2).
    /// The settings window, shown by the HUD's settings button, is a tabbed window too.
    /// </summary>
    static void BuildPlayerMenu()
    {
        GameObject menu = Child(UIScreenManager.Instance.gameObject, "PlayerEquipMenu");
        Component[] tabs =
        {
            Object.FindObjectOfType<UIAbilityTab>(true), SkillTab(), ArtifactTab(), PrestigeTab(), BiomeSelectScreen(),
            Object.FindObjectOfType<UIQuestTab>(true),
            Object.FindObjectOfType<UIBlockInventoryTab>(true), Object.FindObjectOfType<UIStatisticsTab>(true),
            Object.FindObjectOfType<UISocialTab>(true)
        };
        TabbedWindow(menu, tabs);
        TabbedWindow(Child(UIScreenManager.Instance.gameObject, UIHUDController.SettingsScreenName), new Component[0]);
        menu.GetComponentInChildren<UIArtifactTab>().tabController = menu.GetComponent<UITabbedWindow>().arrowController;
        // The about screen the social tab opens, as its prefab holds it: the about text and its link.
        GameObject about = Resources.Load<GameObject>("UI/AboutScreen");
        UIAboutScreen aboutScreen = about.AddComponent<UIAboutScreen>();
        aboutScreen.textAsset = new TextAsset("Version XversionstringX (XbuildstringX)\n© XyearX\n<link=\"" + GameData.SupportURL() + "\">Support</link>");
        aboutScreen.mainText = Part(about, "Text").AddComponent<TMPro.TextMeshProUGUI>();
        ((RectTransform)aboutScreen.mainText.transform).sizeDelta = new Vector2(600f, 800f);
    }

    /// <summary>The prestige tab: its requirement and cost views, the end frame's corners, the requirement colours and the map button.</summary>
    static UIPrestigeTab PrestigeTab()
    {
        GameObject tabObject = new GameObject("PrestigeTab", typeof(RectTransform));
        UIPrestigeTab tab = tabObject.AddComponent<UIPrestigeTab>();
        tab.LowerUnavail = Child(tabObject, "LowerUnavail");
        tab.LowerAvail = Child(tabObject, "LowerAvail");
        tab.PicksProgressRoot = Child(tab.LowerAvail, "PicksProgress");
        tab.PickCostPercentRoot = Child(tab.PicksProgressRoot, "PercentRoot");
        tab.PicksCostCompleteRoot = Child(tab.LowerAvail, "CostComplete");
        tab.PrestigeCountLocParam = Child(tabObject, "Title").AddComponent<I2.Loc.LocalizationParamsManager>();
        tab.ReqTextLoc = Text(tab.LowerUnavail, "Reason").gameObject.AddComponent<I2.Loc.Localize>();
        tab.PrestigeRequirementBiomeLocParam = Child(tab.LowerUnavail, "Requirement").AddComponent<I2.Loc.LocalizationParamsManager>();
        foreach (UIPrestigeRequirementColorHelper.Requirement requirement in new[] { UIPrestigeRequirementColorHelper.Requirement.Biome, UIPrestigeRequirementColorHelper.Requirement.Pickaxe })
        {
            UIPrestigeRequirementColorHelper colour = Child(tab.PrestigeRequirementBiomeLocParam.gameObject, requirement.ToString()).AddComponent<UIPrestigeRequirementColorHelper>();
            colour.requirement = requirement;
            colour.text = colour.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
        }
        GameObject info = Child(tabObject, "Info");
        tab.PrestigeInfoLoc = info.AddComponent<I2.Loc.Localize>();
        tab.PrestigeInfoLocParam = info.AddComponent<I2.Loc.LocalizationParamsManager>();
        info.AddComponent<TMPro.TextMeshProUGUI>();
        tab.mapButton = Child(tabObject, "MapButton").AddComponent<UITriggerButton>();
        tab.mapButton.button = tab.mapButton.gameObject.AddComponent<UnityEngine.UI.Button>();
        tab.EndFrameCorners = new UnityEngine.UI.Image[4];
        for (int i = 0; i < tab.EndFrameCorners.Length; i++)
            tab.EndFrameCorners[i] = Child(tabObject, "EndFrameCorner" + i).AddComponent<UnityEngine.UI.Image>();
        tab.EndFrameEmpty = Resources.Load<Sprite>("Textures/UI/EndFrameEmpty");
        tab.EndFrameAnimtions = new[] { Resources.Load<Sprite>("Textures/UI/EndFrame0"), Resources.Load<Sprite>("Textures/UI/EndFrame1") };
        tab.PickCostBar = Child(tab.PicksProgressRoot, "Bar").AddComponent<UIBarFill>();
        tab.EnderPearlCountText = Text(tabObject, "EnderPearlCount");
        tab.PickCostText = Text(tab.PicksProgressRoot, "Cost");
        tab.PickCostPercent = Text(tab.PickCostPercentRoot, "Percent");
        tab.PrestigeButtonOverlay = Child(tab.LowerAvail, "PrestigeButtonOverlay").AddComponent<CanvasGroup>();
        return tab;
    }

    /// <summary>The skill tab: the skill point's cost, count (with its pop) and progress, the reset and unlock buttons, and its tree of skills with their levels.</summary>
    static UISkillTab SkillTab()
    {
        GameObject tabObject = new GameObject("SkillTab", typeof(RectTransform));
        UISkillTab tab = tabObject.AddComponent<UISkillTab>();
        tab.ResetButtonRoot = Child(tabObject, "ResetButton");
        tab.SkillPointProgPercentRoot = Child(tabObject, "PercentRoot");
        tab.unlockButtonCG = Child(tabObject, "UnlockButton").AddComponent<CanvasGroup>();
        tab.SkillPointProgressBar = Child(tabObject, "Bar").AddComponent<UIBarFill>();
        tab.SkillPointCount = Text(tabObject, "Count");
        tab.skillPointsCountPopAni = tab.SkillPointCount.gameObject.AddComponent<UIPopColorAnimation>();
        tab.skillPointsCountPopAni.target = Child(tab.SkillPointCount.gameObject, "Icon").AddComponent<UnityEngine.UI.Image>();
        tab.SkillPointCost = Text(tab.unlockButtonCG.gameObject, "Cost");
        tab.SkillPointProgPercent = Text(tab.SkillPointProgPercentRoot, "Percent");
        UISkillTree tree = Child(tabObject, "Tree").AddComponent<UISkillTree>();
        tree.skills = (SkillType[])System.Enum.GetValues(typeof(SkillType));
        tree.levelTexts = new TMPro.TextMeshProUGUI[tree.skills.Length];
        for (int i = 0; i < tree.skills.Length; i++)
            tree.levelTexts[i] = Text(tree.gameObject, tree.skills[i] + "Level");
        tab.trees = new[] { tree };
        return tab;
    }

    /// <summary>The biome select screen with its first biome button, which it copies for the others.</summary>
    static UIBiomeSelectScreen BiomeSelectScreen()
    {
        GameObject tabObject = new GameObject("BiomeSelectScreen", typeof(RectTransform));
        UIBiomeSelectScreen screen = tabObject.AddComponent<UIBiomeSelectScreen>();
        screen.buttonParent = Child(tabObject, "Buttons").transform;
        UIBiomeButton button = Child(screen.buttonParent.gameObject, "BiomeButton").AddComponent<UIBiomeButton>();
        button.nameText = Text(button.gameObject, "Name");
        button.lockedRoot = Child(button.gameObject, "Locked");
        button.comingSoonRoot = Child(button.gameObject, "ComingSoon");
        button.currentRoot = Child(button.gameObject, "Current");
        screen.buttons = new[] { button };
        return screen;
    }

    /// <summary>The artifact tab: its list with the widget prototype, divider and add slot button, its counts and the dust count.</summary>
    static UIArtifactTab ArtifactTab()
    {
        GameObject tabObject = new GameObject("ArtifactTab", typeof(RectTransform));
        UIArtifactTab tab = tabObject.AddComponent<UIArtifactTab>();
        tab.artifactLayout = Child(tabObject, "Layout").AddComponent<UnityEngine.UI.VerticalLayoutGroup>();
        tab.dividerTransform = Child(tab.artifactLayout.gameObject, "Divider").transform;
        tab.addSlotButtonTransform = Child(tab.artifactLayout.gameObject, "AddSlotButton").transform;
        tab.numArtifactTextRow = Child(tabObject, "ArtifactCountRow");
        tab.numArtifactTextParam = Text(tab.numArtifactTextRow, "Count").gameObject.AddComponent<I2.Loc.LocalizationParamsManager>();
        tab.numEquipTextParam = Text(tabObject, "EquipCount").gameObject.AddComponent<I2.Loc.LocalizationParamsManager>();
        TMPro.TextMeshProUGUI dust = Text(tabObject, "DustCount");
        dust.gameObject.AddComponent<UIArtifactDustCount>().targetText = dust;
        tab.widgetPrototype = Child(tabObject, "ArtifactWidget");
        tab.widgetPrototype.SetActive(false);
        UIArtifactWidget widget = tab.widgetPrototype.AddComponent<UIArtifactWidget>();
        widget.powerText = Text(tab.widgetPrototype, "Power");
        widget.iconImage = Child(tab.widgetPrototype, "Icon").AddComponent<UnityEngine.UI.Image>();
        widget.equippedMarker = Child(tab.widgetPrototype, "Equipped");
        widget.newMarker = Child(tab.widgetPrototype, "New");
        widget.lockedMarker = Child(tab.widgetPrototype, "Locked");
        return tab;
    }

    static TMPro.TextMeshProUGUI Text(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<TMPro.TextMeshProUGUI>();
    }

    /// <summary>A tabbed window of the tabs, with its arrow and a tab button for each.</summary>
    static void TabbedWindow(GameObject window, Component[] tabs)
    {
        UITabbedWindow tabbed = window.AddComponent<UITabbedWindow>();
        tabbed.arrowController = Child(window, "TabArrow").AddComponent<UITabArrowIndicator>();
        tabbed.arrowController.arrow = Child(tabbed.arrowController.gameObject, "Arrow").GetComponent<RectTransform>();
        tabbed.arrowController.tabTargetData = new UITabArrowIndicator.TabTargetData[tabs.Length];
        tabbed.tabChildren = new GameObject[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].transform.SetParent(window.transform);
            tabbed.tabChildren[i] = tabs[i].gameObject;
            RectTransform button = Child(tabbed.arrowController.gameObject, tabs[i].name + "Button").GetComponent<RectTransform>();
            button.position = new Vector3(i * 100f, 0f, 0f);
            tabbed.arrowController.tabTargetData[i] = new UITabArrowIndicator.TabTargetData { moveTarget = button };
        }
    }
}
