// The start: does what the engine would do and no more. It builds the scene's root objects, runs
// the frame loop and reads commands from standard input until it ends:
//   tap                          a touch on the tap area (OnTap, then OffTap)
//   wait <seconds>               runs that many seconds of frames
//   call <Type>.<Method> [args]  what a button's persistent listener does
//   get <Type>.<Member>          prints a static or singleton value
//   quit                         Application.Quit: the game saves, the program ends
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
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
        new GameObject("MythicalBlockController").AddComponent<MythicalBlockController>().MythicalGameObjectsList = new System.Collections.Generic.List<MythicalItemDefinition>();
        // Mobs (issue 10): the main HUD, the flying block icons and the canvas register themselves; the mob controller is a scene object.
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
        BuildChestInfoPopupPrefab();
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
            case "tap": Tap(); break;
            case "wait": StandInPlayer.Advance(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "call": Call(words[1], words.Skip(2).ToArray()); break;
            case "get": Get(words[1]); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + words[0] + " (tap, wait, call, get, quit)"); break;
        }
    }

    static void Tap()
    {
        TapClickArea.Instance.OnTap();
        StandInPlayer.Tick(FrameTime);
        TapClickArea.Instance.OffTap();
    }

    static void Call(string target, string[] args)
    {
        (Type type, string name) = Split(target);
        MethodInfo[] methods = type.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length)
            .ToArray();
        if (methods.Length == 0) throw new MissingMethodException(type.Name + " has no method " + name + " taking " + args.Length + " argument(s)");
        MethodInfo method = methods.OrderBy(m => m.GetParameters().Length).First();
        object result = Invoke(method.IsStatic ? null : Singleton(type), method, args);
        if (method.ReturnType != typeof(void)) Console.WriteLine(Show(result));
    }

    static object Invoke(object instance, MethodInfo method, string[] args)
    {
        ParameterInfo[] ps = method.GetParameters();
        object[] values = ps.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        return method.Invoke(instance, values);
    }

    static void Get(string target)
    {
        (Type type, string name) = Split(target);
        const BindingFlags all = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        MemberInfo member = (MemberInfo)type.GetProperty(name, all) ?? type.GetField(name, all);
        if (member == null) throw new MissingMemberException(type.Name + " has no member " + name);
        bool isStatic = member is PropertyInfo p ? p.GetGetMethod(true).IsStatic : ((FieldInfo)member).IsStatic;
        object instance = isStatic ? null : Singleton(type);
        object value = member is PropertyInfo prop ? prop.GetValue(instance) : ((FieldInfo)member).GetValue(instance);
        Console.WriteLine(Show(value));
    }

    /// <summary>The type's Instance/instance, else the scene's object of that type.</summary>
    static object Singleton(Type type)
    {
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

    static (Type, string) Split(string target)
    {
        int dot = target.LastIndexOf('.');
        if (dot <= 0) throw new ArgumentException("expected <Type>.<Member>, got " + target);
        string typeName = target.Substring(0, dot);
        Type type = GameType(typeName) ?? typeof(UnityEngine.Object).Assembly.GetType(typeName)
                    ?? typeof(UnityEngine.Object).Assembly.GetType("UnityEngine." + typeName);
        if (type == null) throw new TypeLoadException("no type " + typeName);
        return (type, target.Substring(dot + 1));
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
        if (value is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
        return value.ToString();
    }

    /// <summary>The premium chest popup's prefab, as the asset holds it: the chest's icon and a drop line per drop type.</summary>
    static void BuildChestInfoPopupPrefab()
    {
        GameObject prefab = Resources.Load<GameObject>("UI/ChestOpenPopup");
        prefab.AddComponent<UIChestInfoPopup>().chestIcon = Child(prefab, "ChestIcon").AddComponent<UnityEngine.UI.Image>();
        foreach (ChestDrops.DropType type in Enum.GetValues(typeof(ChestDrops.DropType)))
        {
            UIChestDropInfoLine line = Child(prefab, "Drop" + type).AddComponent<UIChestDropInfoLine>();
            line.dropType = type;
            line.icon = Child(line.gameObject, "Icon").AddComponent<UnityEngine.UI.Image>();
            line.textComponent = line.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
            line.textLoc = line.gameObject.AddComponent<I2.Loc.Localize>();
        }
    }
}
