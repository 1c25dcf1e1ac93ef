// The start: does what the engine would do and no more. It builds the scene's root objects, runs
// the frame loop and reads commands from standard input until it ends:
//   tap                          a touch on the tap area (OnTap, then OffTap)
//   tap <Type>                   a press of the pointer on the scene's object of that type, for one frame
//   wait <seconds>               runs that many seconds of frames
//   call <Type>.<Method> [args]  what a button's persistent listener does
//   get <Type>.<Member>[.<member>] prints a static or singleton value (of a text: its text), or a member of it
//   (Type[n] names the n-th active scene object of the type, from 0, in the hierarchy's order)
//   quit                         Application.Quit: the game saves, the program ends
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Program
{
    const float FrameTime = 1f / 30f;
    static bool quitting;

    static int Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.QuitHandler = () => quitting = true;
        BuildScene();
        StandInPlayer.Tick(FrameTime);
        string line;
        while (!quitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
            if (!quitting) StandInPlayer.Tick(FrameTime);
        }
        return 0;
    }

    /// <summary>The scene's root objects that nothing in the game creates.</summary>
    public static void BuildScene()
    {
        // The ad network's listener, before the game's start so that its first-launch check hears the save loaded.
        new GameObject("IronSourceObjectScript").AddComponent<IronSourceObjectScript>();
        new GameObject("GameLogic").AddComponent<GameLogic>();
        new GameObject("TapClickArea", typeof(RectTransform)).AddComponent<TapClickArea>();
        new GameObject("Pickaxe").AddComponent<PickaxeScript>();
        new GameObject("SkillController").AddComponent<SkillController>();
        new GameObject("BossController").AddComponent<BossControllerNew>();
        new GameObject("Furnace").AddComponent<FurnaceController>();
        new GameObject("Garden").AddComponent<GardenController>();
        UIScreenManager screens = new GameObject("UIScreenManager").AddComponent<UIScreenManager>();
        screens.overLayer = new GameObject("OverLayer").transform;
        screens.overLayerMax = new GameObject("OverLayerMax").transform;
        FadeGUI fade = new GameObject("FadeGUI").AddComponent<FadeGUI>();
        fade.cGroup = new GameObject("Fade").AddComponent<UnityEngine.CanvasGroup>();
        fade.loadingTextCanvas = new GameObject("Loading").AddComponent<UnityEngine.CanvasGroup>();
        fade.FadeImage = new GameObject("FadeImage").AddComponent<UnityEngine.UI.Image>();
        BuildReturnRewardPrefab();
        new GameObject("MythicalBlockController").AddComponent<MythicalBlockController>().MythicalGameObjectsList = MythicalMachines();
        new GameObject("GasController").AddComponent<GasController>();
        new GameObject("TeamManager").AddComponent<TeamManager>();
        new GameObject("UIImagePulse").AddComponent<UIImagePulse>().pulseImage = new GameObject("Pulse").AddComponent<UnityEngine.UI.Image>();
        // Mobs: the main HUD, the flying block icons and the canvas register themselves; the mob controller is a scene object.
        new GameObject("mainGUI").AddComponent<mainGUI>();
        new GameObject("UIInventoryPop", typeof(RectTransform)).AddComponent<UIInventoryPop>();
        UIMainCanvas canvas = new GameObject("UIMainCanvas", typeof(RectTransform)).AddComponent<UIMainCanvas>();
        canvas.scaler = canvas.gameObject.AddComponent<UnityEngine.UI.CanvasScaler>();
        new GameObject("MobController").AddComponent<MobControllerNew>();
        // The info line a creep shows ("Quick! Tap the Creep!"): its prefab, as the asset holds it (it closes itself).
        Resources.Load<GameObject>("UI/" + UITextInfoModal.PrefabScreenName).AddComponent<UITextInfoModal>();
        // The prefabs the game reaches into once loaded, as the assets hold them: the runic shower of a
        // treasure bought at graphics quality above 0 (SeasonalGear) and the block enchant's effect.
        GameObject shower = Resources.Load<GameObject>("Prefabs/RunicPurchased");
        RunicPurchasedParticleSystem flow = shower.AddComponent<RunicPurchasedParticleSystem>();
        const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
        typeof(RunicPurchasedParticleSystem).GetField("runicParticleSystem", field).SetValue(flow, shower.AddComponent<ParticleSystem>());
        typeof(RunicPurchasedParticleSystem).GetField("audioSource", field).SetValue(flow, shower.AddComponent<AudioSource>());
        Resources.Load<GameObject>("Abilities/EnchantSpell/EnchantEffect").AddComponent<EnchantSpellInit>();
        // The screens an offerwall credit and a found chest show, the team event's screen, and the chest creep's
        // end effect (the mob data asset's CreepChest entry), which rolls the chest when the creep is tapped down.
        GameObject runic = Resources.Load<GameObject>("UI/" + UIRunicRewardAnimation.PrefabScreenName);
        runic.AddComponent<UIRunicRewardAnimation>().runicCountText = Part(runic, "Count").AddComponent<TMPro.TextMeshProUGUI>();
        GameObject found = Resources.Load<GameObject>("UI/" + UIChestDiscoverAnimation.PrefabScreenName);
        found.AddComponent<UIChestDiscoverAnimation>().chestIcon = Part(found, "ChestIcon").AddComponent<UnityEngine.UI.Image>();
        BuildHeartEventPrefab();
        MobEndEffect<CreepChestMobItemRoll>(MobType.CreepChest);
        // The Ocelot's end effect gives the crit buff when the Ocelot is tapped down.
        MobEndEffect<OcelotActivated>(MobType.Ocelot);
        BuildDailyRewardsAndQuestTab();
        BuildBossPrefabs();
        BuildBlockInventoryTab();
        BuildBlockDiscoveryPopupPrefab();
        BuildChestInfoPopupPrefab();
        BuildAbilityMenu();
        BuildStatisticsTab();
        BuildPopupPrefabs();
        BuildPlayerMenu();
        BuildStoreAndNamedScreens();
        BuildHud();
    }

    /// <summary>The mob's end effect (its mob data entry), spawned when it is tapped down: its prefab carries the script.</summary>
    static void MobEndEffect<T>(MobType mob) where T : Component
    {
        GameObject effect = Resources.Load<GameObject>("Prefabs/Mobs/" + mob + "End");
        effect.AddComponent<T>();
        Fentetix.ScriptableSingleton<MobManagerData>.Instance.mobDataList.Find(m => m.MobType == mob).EndEffect = effect;
    }

    /// <summary>The "while you were away" screen's prefab, as the asset holds it (Resources keeps the loaded prefab).</summary>
    static void BuildReturnRewardPrefab()
    {
        GameObject prefab = (GameObject)Resources.Load("UI/Base/UIReturnRewardScreen");
        UIReturnRewardScreen screen = prefab.AddComponent<UIReturnRewardScreen>();
        screen.BackgroundClickBlocker = Child(prefab, "Blocker");
        screen.BackgroundClickBlockerCG = screen.BackgroundClickBlocker.AddComponent<CanvasGroup>();
        screen.ContentRootCG = Child(prefab, "Content").AddComponent<CanvasGroup>();
        screen.biomeIdleTextCG = Child(prefab, "BiomeText").AddComponent<CanvasGroup>();
        screen.pickGainTextCG = Child(prefab, "PickText").AddComponent<CanvasGroup>();
        screen.AdbuttonCG = Child(prefab, "AdButtonGroup").AddComponent<CanvasGroup>();
        screen.backgroundImage = Child(prefab, "Background").AddComponent<UnityEngine.UI.Image>();
        screen.bannerImage = Child(prefab, "Banner").AddComponent<UnityEngine.UI.Image>();
        screen.gridLayout = Child(prefab, "Grid").AddComponent<UIGridLayout>();
        screen.pickGainText = Child(prefab, "PickGain").AddComponent<TMPro.TextMeshProUGUI>();
        GameObject awayText = Child(prefab, "AwayText");
        screen.whileAwayText = awayText.AddComponent<I2.Loc.Localize>();
        screen.whileAwayTextParam = awayText.AddComponent<I2.Loc.LocalizationParamsManager>();
        screen.adButton = Child(prefab, "AdButton");
        screen.adButtonUnavailableRoot = Child(prefab, "AdUnavailable");
        screen.adButtonUnavailableTween = screen.adButtonUnavailableRoot.AddComponent<CanvasGroup>();
        screen.doubleRewardEliteRoot = Child(prefab, "Elite");
        GameObject item = Child(prefab, "ItemTemplate");
        UIReturnRewardItem rewardItem = item.AddComponent<UIReturnRewardItem>();
        rewardItem.alphaGroup = item.AddComponent<CanvasGroup>();
        rewardItem.blockImage = Child(item, "Icon").AddComponent<UnityEngine.UI.Image>();
        rewardItem.countText = Child(item, "Count").AddComponent<TMPro.TextMeshProUGUI>();
        screen.rewardItemTemplate = item;
    }

    /// <summary>The mythical machines, one per type, as the scene's list holds them: each prefab carries its machine's script.</summary>
    static System.Collections.Generic.List<MythicalItemDefinition> MythicalMachines()
    {
        var machines = new System.Collections.Generic.List<MythicalItemDefinition>();
        foreach (MythicalPPSItemType type in Enum.GetValues(typeof(MythicalPPSItemType)))
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Mythical/" + type);
            switch (type)
            {
                case MythicalPPSItemType.LegendaryContraptionOfTheEnd:
                    GameObject award = Resources.Load<GameObject>("Prefabs/Mythical/ContraptionAward");
                    award.AddComponent<TMPro.TextMeshProUGUI>();
                    prefab.AddComponent<LegendaryContraptionOfTheEndScript>().ChildEffectGameObject = award;
                    break;
                case MythicalPPSItemType.MythicalMachineOfFrost:
                    prefab.AddComponent<MachineOfFrostSpawner>().shardChildObject = Shard("FrostShard");
                    break;
                case MythicalPPSItemType.DominatingDeviceOfIron:
                    prefab.AddComponent<DominatingDeviceOfIronScript>();
                    break;
                case MythicalPPSItemType.FabledGuantletOfFire:
                    prefab.AddComponent<GuantletOfFireScript>().shardChildObject = Shard("FireShard");
                    break;
                case MythicalPPSItemType.DaringDoodadOfDiscovery:
                    prefab.AddComponent<DaringDoodadDiscoveryScript>();
                    break;
            }
            machines.Add(new MythicalItemDefinition { Type = type, Icon = Resources.Load<Sprite>("Textures/Mythical/" + type), GameObjectToSpawn = prefab });
        }
        return machines;
    }

    /// <summary>A shard a machine drops: broken when its health is gone.</summary>
    static GameObject Shard(string name)
    {
        GameObject shard = Resources.Load<GameObject>("Prefabs/Mythical/" + name);
        shard.AddComponent<HealthHelper>();
        return shard;
    }

    /// <summary>The team event's screen, as its prefab holds it: the teams' bars and the player's rank, which its LeaderboardHelper fills.</summary>
    static void BuildHeartEventPrefab()
    {
        GameObject prefab = Resources.Load<GameObject>("UI/" + UIHeartEventScreen.PrefabScreenName);
        prefab.AddComponent<UIHeartEventScreen>();
        LeaderboardHelper board = prefab.AddComponent<LeaderboardHelper>();
        EventTeamConfigScriptableObject config = Fentetix.ScriptableSingleton<EventTeamConfigScriptableObject>.Instance;
        UILeaderboardHolder teams = new UILeaderboardHolder { LeaderboardID = config.LeaderboardIDForTeams, LeaderboardRequestType = LeaderboardRequestType.GetLeaderboard };
        foreach (TeamDefinition team in config.EventTeamConfigs[0].TeamDefinitions)
        {
            TeamProgressBar bar = Part(prefab, "Team" + team.id).AddComponent<TeamProgressBar>();
            bar.TeamID = team.id;
            bar.TeamStar = Part(bar.gameObject, "Star").AddComponent<UnityEngine.UI.Image>();
            bar.FillImage = Part(bar.gameObject, "Fill").AddComponent<UnityEngine.UI.Image>();
            bar.PercentText = Part(bar.gameObject, "Percent").AddComponent<TMPro.TextMeshProUGUI>();
            teams.TeamProgressBars.Add(bar);
        }
        board.LeaderboardHolders.Add(teams);
        board.LeaderboardHolders.Add(new UILeaderboardHolder
        {
            LeaderboardID = config.LeaderboardIDForTeams,
            LeaderboardRequestType = LeaderboardRequestType.GetLeaderboardAroundPlayer,
            RankText = Part(prefab, "Rank").AddComponent<TMPro.TextMeshProUGUI>(),
            ValueText = Part(prefab, "Value").AddComponent<TMPro.TextMeshProUGUI>(),
            TeamProgressBars = null
        });
    }

    /// <summary>A part of a prefab: out of the scene, as the prefab is, until the prefab is instantiated.</summary>
    static GameObject Part(GameObject prefab, string name)
    {
        string path = name;
        for (Transform t = prefab.transform; t != null; t = t.parent) path = t.name + "/" + path;
        GameObject part = Resources.Load<GameObject>("Parts/" + path);
        part.AddComponent<RectTransform>();
        part.transform.SetParent(prefab.transform);
        return part;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name, typeof(RectTransform));
        child.transform.SetParent(parent.transform);
        return child;
    }

    static void Run(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "tap": if (words.Length > 1) TapOn(words[1]); else Tap(); break;
            case "wait": StandInPlayer.Advance(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "call": Call(words[1], words.Skip(2).ToArray()); break;
            case "get": Get(words[1]); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + words[0] + " (tap [Type], wait, call, get, quit)"); break;
        }
    }

    public static void Tap()
    {
        TapClickArea.Instance.OnTap();
        StandInPlayer.Tick(FrameTime);
        TapClickArea.Instance.OffTap();
    }

    /// <summary>A press of the pointer on the screen point of the scene's object of that type for one frame, then its release.</summary>
    public static void TapOn(string typeName)
    {
        Type type = GameType(typeName) ?? throw new TypeLoadException("no type " + typeName);
        Transform target = ((Component)Singleton(type)).transform;
        Input.SetMousePosition(CameraController.GetCameraOfType(CameraController.CameraType.Main).WorldToScreenPoint(target.position));
        Input.Press(KeyCode.Mouse0);
        StandInPlayer.Tick(FrameTime);
        Input.Release(KeyCode.Mouse0);
    }

    static void Call(string target, string[] args)
    {
        (Type type, string name, int n) = Split(target);
        MethodInfo[] methods = type.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length)
            .ToArray();
        if (methods.Length == 0) throw new MissingMethodException(type.Name + " has no method " + name + " taking " + args.Length + " argument(s)");
        MethodInfo method = methods.OrderBy(m => m.GetParameters().Length).First();
        object result = Invoke(method.IsStatic ? null : Singleton(type, n), method, args);
        if (method.ReturnType != typeof(void)) Console.WriteLine(Show(result));
    }

    static object Invoke(object instance, MethodInfo method, string[] args)
    {
        ParameterInfo[] ps = method.GetParameters();
        object[] values = ps.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        return method.Invoke(instance, values);
    }

    static void Get(string target) { Console.WriteLine(Show(Value(target))); }

    /// <summary>A static or singleton member's value; a longer path reads a member of that value.</summary>
    static object Value(string target)
    {
        object owner = null;
        (Type type, string name, int n) = (null, null, -1);
        try { (type, name, n) = Split(target); }
        catch (TypeLoadException) when (target.IndexOf('.') < target.LastIndexOf('.'))
        {
            owner = Value(target.Substring(0, target.LastIndexOf('.')));
            (type, name) = (owner.GetType(), target.Substring(target.LastIndexOf('.') + 1));
        }
        const BindingFlags all = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        MemberInfo member = (MemberInfo)type.GetProperty(name, all) ?? type.GetField(name, all);
        if (member == null) throw new MissingMemberException(type.Name + " has no member " + name);
        bool isStatic = member is PropertyInfo p ? p.GetGetMethod(true).IsStatic : ((FieldInfo)member).IsStatic;
        object instance = isStatic ? null : owner ?? Singleton(type, n);
        return member is PropertyInfo prop ? prop.GetValue(instance) : ((FieldInfo)member).GetValue(instance);
    }

    /// <summary>The type's Instance/instance, else the scene's object of that type; with an index n, its n-th active one in the hierarchy's order.</summary>
    static object Singleton(Type type, int index = -1)
    {
        if (index >= 0) return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null)
            .SelectMany(g => g.GetComponentsInChildren(type, false)).ElementAtOrDefault(index) ?? throw new InvalidOperationException("the scene has no " + type.Name + "[" + index + "]");
        const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        foreach (string n in new[] { "Instance", "instance" })
        {
            object value = type.GetProperty(n, flags)?.GetValue(null) ?? type.GetField(n, flags)?.GetValue(null);
            if (value != null && !value.Equals(null)) return value;
        }
        UnityEngine.Object found = typeof(UnityEngine.Object).IsAssignableFrom(type) ? UnityEngine.Object.FindObjectOfType(type) : null;
        if (found == null) throw new InvalidOperationException("the scene has no " + type.Name);
        return found;
    }

    static (Type, string, int) Split(string target)
    {
        int dot = target.LastIndexOf('.');
        if (dot <= 0) throw new ArgumentException("expected <Type>.<Member>, got " + target);
        string typeName = target.Substring(0, dot);
        int n = typeName.EndsWith("]") ? int.Parse(typeName.Substring(typeName.IndexOf('[') + 1).TrimEnd(']')) : -1;
        if (n >= 0) typeName = typeName.Substring(0, typeName.IndexOf('['));
        int nest = typeName.LastIndexOf('.'); // a nested type, e.g. IronSource.StandIn
        Type type = GameType(typeName) ?? typeof(UnityEngine.Object).Assembly.GetType(typeName)
                    ?? typeof(UnityEngine.Object).Assembly.GetType("UnityEngine." + typeName)
                    ?? (nest > 0 ? typeof(UnityEngine.Object).Assembly.GetType(typeName.Substring(0, nest) + "+" + typeName.Substring(nest + 1)) : null);
        if (type == null) throw new TypeLoadException("no type " + typeName);
        return (type, target.Substring(dot + 1), n);
    }

    static Type GameType(string name) { return typeof(GameLogic).Assembly.GetType(name); }

    static object Parse(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text, true);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static string Show(object value)
    {
        if (value == null) return "null";
        if (value is Component part && part && part.GetComponent<TMPro.TMP_Text>() is TMPro.TMP_Text text) return text.text; // a text, or its localizer
        if (value is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
        if (value is System.Collections.ICollection c) return "[" + string.Join(", ", c.Cast<object>().Select(Show)) + "]";
        return value.ToString();
    }

    /// <summary>The daily reward screen's prefab (its streak count and claim button), the quest tab and the social tab, as the asset and the scene hold them.</summary>
    static void BuildDailyRewardsAndQuestTab()
    {
        GameObject prefab = Resources.Load<GameObject>("UI/" + UIDailyRewards.PrefabScreenName);
        UIDailyRewards screen = prefab.AddComponent<UIDailyRewards>();
        screen.streakText = Child(prefab, "Streak").AddComponent<TMPro.TextMeshProUGUI>();
        screen.claimButton = Child(prefab, "ClaimButton");
        // The player menu's quest tab with its three rows (their progress count and bar), as the scene holds it.
        UIQuestTab quests = new GameObject("QuestTab").AddComponent<UIQuestTab>();
        quests.trackingLocParams = Child(quests.gameObject, "TrackingCount").AddComponent<I2.Loc.LocalizationParamsManager>();
        quests.chestQuest = Child(quests.gameObject, "ChestQuest").AddComponent<UIQuestRowChestDiscover>();
        quests.bossQuest = Child(quests.gameObject, "BossQuest").AddComponent<UIQuestRowBoss>();
        quests.seasonalBossQuest = Child(quests.gameObject, "SeasonalBossQuest").AddComponent<UIQuestRowSeasonalBoss>();
        foreach (UIQuestRow row in new UIQuestRow[] { quests.chestQuest, quests.bossQuest, quests.seasonalBossQuest })
        {
            row.progressText = Child(row.gameObject, "Progress").AddComponent<TMPro.TextMeshProUGUI>();
            row.progressBar = Child(row.gameObject, "Bar").AddComponent<UIBarFill>();
        }
        quests.bossQuest.timerText = Child(quests.bossQuest.gameObject, "Timer").AddComponent<TMPro.TextMeshProUGUI>();
        quests.seasonalBossQuest.bossNameText = Child(quests.seasonalBossQuest.gameObject, "BossName").AddComponent<TMPro.TextMeshProUGUI>();
        quests.seasonalBossQuest.seasonTimeText = Child(quests.seasonalBossQuest.gameObject, "SeasonTime").AddComponent<TMPro.TextMeshProUGUI>();
        // The player menu's social tab with its daily button (which opens the daily reward screen), as the scene holds it.
        UISocialTab social = new GameObject("SocialTab").AddComponent<UISocialTab>();
        social.SeasonalButton = Child(social.gameObject, "SeasonalButton");
        social.DailyButton = Child(social.gameObject, "DailyButton");
        social.seasonalIcons = new UnityEngine.UI.Image[0];
        social.seasonalButtonLabel = Child(social.gameObject, "SeasonalLabel").AddComponent<I2.Loc.Localize>();
        social.PlayerIDGameObjectParent = Child(social.gameObject, "PlayerIDRow");
        social.PlayerIDFieldToSet = Child(social.PlayerIDGameObjectParent, "PlayerID").AddComponent<TMPro.TextMeshProUGUI>();
    }

    /// <summary>
    /// The bosses' prefabs, as the assets hold them: the boss with a collider to be tapped, its
    /// health helper (a death wins the fight) and its timer helper (told of each timer change).
    /// </summary>
    static void BuildBossPrefabs()
    {
        foreach (BossType type in new[] { BossType.Meatloaf, BossType.Witch, BossType.Doggo })
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Bosses/" + type);
            BossScript boss = prefab.AddComponent<BossScript>();
            prefab.AddComponent<BoxCollider2D>();
            BossHealthHelper health = prefab.AddComponent<BossHealthHelper>();
            health.BossScriptInstance = boss;
            health.OnInvulnerableHitCallback = new UnityEngine.Events.UnityEvent();
            health.OnHitCallback = new UnityEngine.Events.UnityEvent();
            health.OnFirstHitCallback = new UnityEngine.Events.UnityEvent();
            health.DeathCallback = new UnityEngine.Events.UnityEvent();
            health.HealthEvents = new BossHealthHelper.BossHealthPercentEvent[0];
            UnityEditor.Events.UnityEventTools.AddPersistentListener(health.DeathCallback, boss.EndBossSuccess);
            BossTimerHelper timer = prefab.AddComponent<BossTimerHelper>();
            timer.BossScriptInstance = boss;
            timer.TimerEvents = new BossTimerHelper.BossTimerPercentEvent[0];
            UnityEditor.Events.UnityEventTools.AddPersistentListener(boss.OnTimerChanged, timer.CheckTimerValue);
        }
    }

    /// <summary>The block inventory tab with its scroller and the scroller's header and row prefabs, as the scene holds them.</summary>
    static void BuildBlockInventoryTab()
    {
        UIBlockInventoryTab tab = new GameObject("UIBlockInventoryTab", typeof(RectTransform)).AddComponent<UIBlockInventoryTab>();
        tab.scrollController = Child(tab.gameObject, "Scroller").AddComponent<BlockInventoryScrollController>();
        tab.scrollController.scroller = tab.scrollController.gameObject.AddComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>();
        tab.scrollController.HeaderViewSize = 40f;
        tab.scrollController.CellViewSize = 100f;
        GameObject header = Child(tab.gameObject, "HeaderPrefab");
        header.AddComponent<BlockItemDisplayHeader>().headerLocalize = header.AddComponent<I2.Loc.Localize>();
        header.SetActive(false);
        tab.scrollController.headerPrefab = header.GetComponent<BlockItemDisplayHeader>();
        BlockItemDisplayScrollRow row = Child(tab.gameObject, "RowPrefab").AddComponent<BlockItemDisplayScrollRow>();
        row.itemDisplays = new System.Collections.Generic.List<UIBlockWidget>();
        for (int i = 0; i < tab.scrollController.blocksPerRow; i++)
        {
            UIBlockWidget widget = Child(row.gameObject, "Block" + i).AddComponent<UIBlockWidget>();
            widget.blockIcon = widget.gameObject.AddComponent<UnityEngine.UI.Image>();
            widget.countText = Child(widget.gameObject, "Count").AddComponent<TMPro.TextMeshProUGUI>();
            row.itemDisplays.Add(widget);
        }
        row.gameObject.SetActive(false);
        tab.scrollController.rowPrefab = row;
    }

    /// <summary>The block discovery popup's prefab with its three block widgets, as the asset holds it.</summary>
    static void BuildBlockDiscoveryPopupPrefab()
    {
        GameObject prefab = Resources.Load<GameObject>("UI/" + DiscoveryController.PopupScreenName);
        UIBlockDiscoveryPopup popup = prefab.AddComponent<UIBlockDiscoveryPopup>();
        popup.isModal = true;
        popup.widgets = new UIBlockDiscoveryWidget[3];
        for (int i = 0; i < popup.widgets.Length; i++)
        {
            UIBlockDiscoveryWidget widget = Child(prefab, "Widget" + i).AddComponent<UIBlockDiscoveryWidget>();
            widget.parentPopup = popup;
            widget.viewRoot = widget.gameObject;
            widget.icon = widget.gameObject.AddComponent<UnityEngine.UI.Image>();
            widget.titleText = Child(widget.gameObject, "Title").AddComponent<TMPro.TextMeshProUGUI>();
            UITweenColor tween = widget.gameObject.AddComponent<UITweenColor>();
            tween.target = widget.icon;
            widget.tweenColors = new[] { tween };
            widget.viewRoot.SetActive(false); // shown when offered (the prefab's own stay out of the scene's finds)
            popup.widgets[i] = widget;
        }
    }

    /// <summary>The premium chest popup's prefab, as the asset holds it: the chest's icon and a drop line per drop type.</summary>
    static void BuildChestInfoPopupPrefab()
    {
        GameObject prefab = Resources.Load<GameObject>("UI/ChestOpenPopup");
        UIChestInfoPopup popup = prefab.AddComponent<UIChestInfoPopup>();
        popup.chestIcon = Child(prefab, "ChestIcon").AddComponent<UnityEngine.UI.Image>();
        popup.iapProduct = IAP.PickFeatureSmall; // the pickaxe chest, the one sold for money
        foreach (ChestDrops.DropType type in Enum.GetValues(typeof(ChestDrops.DropType)))
        {
            UIChestDropInfoLine line = Child(prefab, "Drop" + type).AddComponent<UIChestDropInfoLine>();
            line.dropType = type;
            line.icon = Child(line.gameObject, "Icon").AddComponent<UnityEngine.UI.Image>();
            line.textComponent = line.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
            line.textLoc = line.gameObject.AddComponent<I2.Loc.Localize>();
        }
    }

    /// <summary>
    /// The player menu's ability tab (the equipped row, the list and its button prototype), as the scene
    /// holds it, and its info popup's prefab with its texts, buttons and stat lines, as the asset holds it.
    /// </summary>
    static void BuildAbilityMenu()
    {
        GameObject tabObject = new GameObject("AbilityTab", typeof(RectTransform));
        UIAbilityTab tab = tabObject.AddComponent<UIAbilityTab>();
        tab.equippedAbilityLayout = Child(tabObject, "Equipped").AddComponent<UnityEngine.UI.HorizontalLayoutGroup>();
        tab.scrollviewLayout = Child(tabObject, "Scroll").AddComponent<UnityEngine.UI.VerticalLayoutGroup>();
        GameObject prototype = tab.abilityButtonPrototype = Child(tabObject, "AbilityButtonV3");
        prototype.SetActive(false);
        UIAbilityButtonv3 button = prototype.AddComponent<UIAbilityButtonv3>();
        button.icon = Child(prototype, "Icon").AddComponent<UnityEngine.UI.Image>();
        button.upgradeAmountText = Child(prototype, "Amount").AddComponent<TMPro.TextMeshProUGUI>();
        button.fillRoot = Child(prototype, "Fill");
        button.fillbarImage = Child(prototype, "FillBar").AddComponent<UnityEngine.UI.Image>();
        button.lockRoot = Child(prototype, "Lock");
        button.comingSoonRoot = Child(prototype, "ComingSoon");
        button.newMessageRoot = new[] { Child(prototype, "New") };
        button.cooldownView = Child(prototype, "Cooldown").AddComponent<UIAbilityCooldownView>();
        button.cooldownView.cooldownRoot = Child(prototype, "CooldownRoot");
        button.cooldownView.cooldownText = Child(prototype, "CooldownText").AddComponent<TMPro.TextMeshProUGUI>();
        button.OnButtonReplaceTrigger = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();
        button.OnDisableTrigger = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();
        button.OnNormalizeTrigger = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();
        button.OnWobbleTrigger = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();
        button.OnForceNormalState = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();

        GameObject prefab = Resources.Load<GameObject>("UI/" + UIAbilityInfoPopup.PrefabScreenName);
        UIAbilityInfoPopup popup = prefab.AddComponent<UIAbilityInfoPopup>();
        popup.icon = Part(prefab, "Icon").AddComponent<UnityEngine.UI.Image>();
        popup.nameText = Part(prefab, "Name").AddComponent<TMPro.TextMeshProUGUI>();
        popup.descriptionText = Part(prefab, "Description").AddComponent<TMPro.TextMeshProUGUI>();
        popup.levelText = Part(prefab, "Level").AddComponent<TMPro.TextMeshProUGUI>();
        popup.quantityText = Part(prefab, "Quantity").AddComponent<TMPro.TextMeshProUGUI>();
        popup.upgradeButtonRoot = Part(prefab, "Upgrade");
        popup.equipButtonRoot = Part(prefab, "Equip");
        popup.statLines = new AbilityStatLine[3];
        for (int i = 0; i < popup.statLines.Length; i++)
        {
            AbilityStatLine line = popup.statLines[i] = Part(prefab, "StatLine" + i).AddComponent<AbilityStatLine>();
            line.abilityStatNameText = Part(line.gameObject, "Name").AddComponent<TMPro.TextMeshProUGUI>();
            line.abilityStatNameTextLoc = line.abilityStatNameText.gameObject.AddComponent<I2.Loc.Localize>();
            line.abilityStatValueText = Part(line.gameObject, "Value").AddComponent<TMPro.TextMeshProUGUI>();
            line.backgroundImage = line.gameObject.AddComponent<UnityEngine.UI.Image>();
        }
    }

    /// <summary>The player menu's statistics tab, as the scene holds it: its layout, fitter, fade and stat line template.</summary>
    static void BuildStatisticsTab()
    {
        UIStatisticsTab tab = new GameObject("StatisticsTab", typeof(RectTransform)).AddComponent<UIStatisticsTab>();
        tab.layout = Child(tab.gameObject, "Layout").AddComponent<UnityEngine.UI.VerticalLayoutGroup>();
        tab.fitter = tab.layout.gameObject.AddComponent<UnityEngine.UI.ContentSizeFitter>();
        tab.fadeGroup = tab.gameObject.AddComponent<CanvasGroup>();
        tab.statLineTemplate = Child(tab.gameObject, "StatLine");
        tab.statLineTemplate.SetActive(false);
        StatsLineView line = tab.statLineTemplate.AddComponent<StatsLineView>();
        line.titleText = Child(line.gameObject, "Title").AddComponent<TMPro.TextMeshProUGUI>();
        line.valueText = Child(line.gameObject, "Value").AddComponent<TMPro.TextMeshProUGUI>();
    }

    /// <summary>The confirmation popups' prefabs, as the assets hold them: the simple popup (title, body, the buttons' texts, icon row) and the spend-runic popup (title, body, cost).</summary>
    static void BuildPopupPrefabs()
    {
        GameObject simple = Resources.Load<GameObject>("UI/" + UISimplePopup.PrefabScreenName);
        UISimplePopup popup = simple.AddComponent<UISimplePopup>();
        popup.titleText = Part(simple, "Title").AddComponent<TMPro.TextMeshProUGUI>();
        popup.bodyText = Part(simple, "Body").AddComponent<TMPro.TextMeshProUGUI>();
        popup.OkayButtonImage = Part(simple, "OkayButton").AddComponent<UnityEngine.UI.Image>();
        popup.okButtonText = Part(popup.OkayButtonImage.gameObject, "Text").AddComponent<TMPro.TextMeshProUGUI>();
        popup.cancelButtonText = Part(Part(simple, "CancelButton"), "Text").AddComponent<TMPro.TextMeshProUGUI>();
        popup.IconImage = Part(simple, "IconRow").AddComponent<UnityEngine.UI.Image>();
        GameObject spend = Resources.Load<GameObject>("UI/" + UISpendRunicPopup.PrefabScreenName);
        UISpendRunicPopup runic = spend.AddComponent<UISpendRunicPopup>();
        runic.titleText = Part(spend, "Title").AddComponent<TMPro.TextMeshProUGUI>();
        runic.bodyText = Part(spend, "Body").AddComponent<TMPro.TextMeshProUGUI>();
        runic.costText = Part(spend, "Cost").AddComponent<TMPro.TextMeshProUGUI>();
    }
}
