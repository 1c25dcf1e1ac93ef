using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers call-to-action lines (social, email, seasonal offer) on a repeating timer, at most one
/// new line per check, and keeps per-type completion and snooze state that is saved and loaded.
/// </summary>
public class UICTAController : MonoBehaviour
{
    #region Config Data

    [Serializable]
    public struct ConditionalCTADefinition
    {
        public ConditionalCTA ctaType;
        public Sprite         icon;
        public bool           useCornerRunicSpinner;
        public bool           showIconInPopup;
        public string         popupTitleKey;
        public string         popupBodyKey;
        public string         popupButtonKey;
    }

    /// <summary>
    /// Each ctaType may appear only once here; Awake adds them to a dictionary and a duplicate
    /// throws.
    /// </summary>
    [SerializeField] private List<ConditionalCTADefinition> CTADefinitions = new List<ConditionalCTADefinition>();
    public Dictionary<ConditionalCTA, ConditionalCTADefinition> CTADictionary = new Dictionary<ConditionalCTA, ConditionalCTADefinition>();

    #endregion

    #region Runtime Data

    [System.Serializable]
    public class ConditionalCTAData
    {
        public ConditionalCTA ctaType;
        public bool completed;

        // snoozing - when the player hits 'No' on the popup, we 'snooze' the CTA. The bool tells us
        // if the CTA is snoozed, the following data tells us when to end the snooze and also is how we track
        // incremental snoozing.
        public bool snoozing;
        /// <summary>
        /// Day of year (1 to 366) in UTC when the last snooze began; SpawnCTA compares it with the
        /// current day.
        /// </summary>
        public int lastSnoozeDayOfTheYear;
        /// <summary>
        /// Index into GameBalance CTASuspendMap; each snooze moves it one step on, up to the last
        /// entry, so pauses follow the map's growing lengths.
        /// </summary>
        public int currentSnoozeMapIndex;
    }

    /// <summary>
    /// Raw loaded entries, kept so they can be copied onto CTAData again later, for example when
    /// Awake rebuilds the defaults.
    /// </summary>
    public static List<ConditionalCTAData> saveDataListCTA = new List<ConditionalCTAData>();

    [HideInInspector]
    public static Dictionary<ConditionalCTA, ConditionalCTAData> CTAData =
        new Dictionary<ConditionalCTA, ConditionalCTAData>();

    [HideInInspector]
    public Dictionary<ConditionalCTA, UICTALine> CTALines = new Dictionary<ConditionalCTA, UICTALine>();

    #endregion

    public static UICTAController Instance;

    private const string CTATIMERNAME = "CTATIMER";

    public RectTransform RootTransform;
    public RectTransform LandscapeReparentRoot;
    public RectTransform VerticalReparentRoot;
    public Image         ButtonBackground;

    public GameObject CTALinePrefab;

    void Awake()
    {
        Instance = this;
        ButtonBackground.enabled = false;

        foreach (var def in CTADefinitions)
        {
            CTADictionary.Add(def.ctaType, def);
        }

        // Order matters: defaults for every enum value first, then loaded entries overwrite them,
        // so types missing from the save keep fresh data.
        ResetData();
        InitSaveData();
    }

    private void Start()
    {
        if ( GUIextensions.IsLandscape )
        {
            if (LandscapeReparentRoot != null)
            {
                RootTransform.SetParent(LandscapeReparentRoot, false);
            }    
        }

        // Starts after 15 seconds and then repeats every 60 seconds.
        TimerController.AddStartTimer(CTATIMERNAME, 15.0f, 60.0f, true, CheckForCTAs);
        // Removing before adding keeps the handler from being registered twice.
        GUIextensions.ScreenRescaled -= FixCTAParent;
        GUIextensions.ScreenRescaled += FixCTAParent;
    }

    private void OnDestroy()
    {
        TimerController.StopAndUnsubscribe(CTATIMERNAME, CheckForCTAs);
        GUIextensions.ScreenRescaled -= FixCTAParent;
    }
    
    private void FixCTAParent()
    {
        if ( GUIextensions.IsLandscape )
        {
            if (LandscapeReparentRoot != null)
            {
                RootTransform.SetParent(LandscapeReparentRoot, false);
            }    
        }
        else
        {
            if (VerticalReparentRoot != null)
            {
                RootTransform.SetParent(VerticalReparentRoot, false);
                // Fixed offset used only for the vertical layout; the landscape parent keeps the
                // prefab's own position.
                RootTransform.anchoredPosition = new Vector2(-5, -90);
            }    
        }
    }

    public void ResetData()
    {
        CTAData.Clear();
        // Every enum value gets an entry, so later lookups by CTAData[cta] never miss a key.
        foreach (ConditionalCTA cta in Enum.GetValues(typeof(ConditionalCTA)))
        {
            var data = new ConditionalCTAData();
            data.ctaType = cta;
            CTAData.Add(cta, data);
        }
    }

    public static void CheckForCTAs()
    {
        Instance._checkForCTAs();

        // refresh the frame / button display accordingly:
        Instance.RefreshBackgroundUI();
    }

    private void _checkForCTAs()
    {
        // Nothing is offered while offline, since these prompts lead to online pages.
        if (Application.internetReachability == NetworkReachability.NotReachable) return;
        // Checks run in priority order; once one line spawns, every later check is skipped, so at
        // most one new line appears per timer tick.
        bool ctaSpawned = false;

        // First list is social / email, appearing based on progress, generally only one spawns per activation until the pool is exhausted
        if (!ctaSpawned &&
            !CTAData[ConditionalCTA.SocialTwitter].completed &&
            BiomeController.TopBiomeUnlocked() >= Biomes.Desert &&
            RecordsController.GetIntRecord(Record.ChestsOpened) >= 15)
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.SocialTwitter);
        }

        if (!ctaSpawned &&
            !CTAData[ConditionalCTA.SocialInstagram].completed &&
            BiomeController.TopBiomeUnlocked() >= Biomes.Snow &&
            RecordsController.GetIntRecord(Record.ChestsOpened) >= 30)
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.SocialInstagram);
        }

        if (!ctaSpawned &&
            !CTAData[ConditionalCTA.SocialFacebook].completed &&
            BiomeController.TopBiomeUnlocked() >= Biomes.Cave &&
            RecordsController.GetIntRecord(Record.ChestsOpened) >= 50)
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.SocialFacebook);
        }

        if (!ctaSpawned && !CTAData[ConditionalCTA.SocialDiscord].completed &&
            BiomeController.TopBiomeUnlocked() >= Biomes.Nether && RecordsController.GetIntRecord(Record.ChestsOpened) >= 60)
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.SocialDiscord);
        }

        // Unlike the earlier social prompts, this one needs no minimum chest count.
        if (!ctaSpawned && !CTAData[ConditionalCTA.SocialReddit].completed &&
            BiomeController.TopBiomeUnlocked() >= Biomes.Mesa)
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.SocialReddit);
        }

        if (!ctaSpawned && 
            !CTAData[ConditionalCTA.SocialCoffeeCraze].completed &&
            BiomeController.TopBiomeUnlocked() >= Biomes.Cave &&
            !GameData.SpecialAMPCodesRedeemed.Contains("crazyforcoffee"))
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.SocialCoffeeCraze);
        }

        if ( !ctaSpawned &&
             !CTAData[ConditionalCTA.SocialMergeCrafter].completed &&
             BiomeController.TopBiomeUnlocked() >= Biomes.Cave &&
             !PickaxeController.IsUnlocked(Pickaxe.MergeCrafter) )
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.SocialMergeCrafter);
        }

        if ( !ctaSpawned &&
             !CTAData[ConditionalCTA.SocialNimrodsWishlist].completed &&
             BiomeController.TopBiomeUnlocked() >= Biomes.Cave)
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.SocialNimrodsWishlist);
        }

        if (!ctaSpawned && !CTAData[ConditionalCTA.SocialMergeCrafterSteamReview].completed &&
            PrestigeController.Level >= 1)
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.SocialMergeCrafterSteamReview);
        }

        if (!ctaSpawned && !CTAData[ConditionalCTA.EmailLink].completed &&
            BiomeController.TopBiomeUnlocked() >= Biomes.Cave)
        {
            ctaSpawned = SpawnCTA(ConditionalCTA.EmailLink);
        }

        // The seasonal offer has no completed flag; it is gated on whether the active event's
        // unique ID has already been seen.
        if (!ctaSpawned &&
            BiomeController.TopBiomeUnlocked() >= Biomes.Desert &&
            EventController.ACTIVE_SEASON != EventType.NONE && EventController.ActiveSeasonPayload != null)
        {
            string eventIDString = EventController.ActiveSeasonPayload.GetUniqueID();
            if (!GameData.CTAEventIdsSeen.Contains(eventIDString))
            {
                ctaSpawned = SpawnCTA(ConditionalCTA.SpecialOfferNew);
            }
        }
    }

    /// <summary>
    /// The background differentializes between the CTAs by darkening the background area when CTAs 
    /// are displayed. But if all the CTAs go away, we want to un-darkn the area. This is the convenience
    /// method to check for that state.
    /// </summary>
    private void RefreshBackgroundUI()
    {
        // the background is disabled and we have CTA:s to display, turn it on..
        if (CTALines.Count > 0 && !ButtonBackground.enabled)
        {
            ButtonBackground.enabled = true;
        }
        // the background is enabled and we have no CTA:s to display, turn it off..
        else if (CTALines.Count == 0 && ButtonBackground.enabled)
        {
            ButtonBackground.enabled = false;
        }
    }

    /// <summary>
    /// Returns true only when a new line is created; it returns false when that type is already on
    /// screen or still snoozing.
    /// </summary>
    private bool SpawnCTA(ConditionalCTA cta)
    {
        if (!CTALines.ContainsKey(cta))
        {
            // for cta:s that have been snoozed, we want to hide them until the suspend map period has ended..
            if (CTAData[cta].snoozing)
            {
                bool snoozePeriodEnded = true;
                // An index past the end of the map falls back to the first entry rather than
                // throwing.
                int suspendMapOffset = GameBalance.gameBalance.CTASuspendMap.Length > CTAData[cta].currentSnoozeMapIndex
                    ? GameBalance.gameBalance.CTASuspendMap[CTAData[cta].currentSnoozeMapIndex]
                    : GameBalance.gameBalance.CTASuspendMap[0];

                // Days since the snooze wrap at the year's end, so 01/01 is 20 days after 12/12
                if ((UnbiasedTime.Instance.UtcNow().DayOfYear - CTAData[cta].lastSnoozeDayOfTheYear + 365) % 365 < suspendMapOffset)
                {
                    snoozePeriodEnded = false;
                }

                if (!snoozePeriodEnded)
                {
                    return false;
                }
                // Clearing the flag keeps currentSnoozeMapIndex, so the next snooze uses the next,
                // longer pause.
                CTAData[cta].snoozing = false;
            }

            UICTALine line = Instantiate(CTALinePrefab, RootTransform, false).GetComponent<UICTALine>();
            // Throws if the type has no entry in CTADefinitions.
            line.SetupLine(CTADictionary[cta]);

            CTALines.Add(cta, line);

            AudioManager.Play(ResourceManager.AudioLabel.Tutorial, 0f);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Marks completion once; later calls return early, so rewards are never granted twice.
    /// </summary>
    public static void MarkCTAComplete(ConditionalCTA cta, float rewardDelay = 0.0f)
    {
        if (CTAData[cta].completed) return; // we can't really 'denote' the cta if it's already complete. ignore this request

        // This is a very specific and hardcoded check:
        if (cta == ConditionalCTA.InviteFriendsPickaxe && !PickaxeController.IsUnlocked(GameBalance.gameBalance.FriendInvitePickaxe))
        {
            PickaxeController.UnlockPickaxe(GameBalance.gameBalance.FriendInvitePickaxe, true);
        }

        // Types absent from CTARunicRewards are never marked complete here and so can be offered
        // again.
        if (GameBalance.gameBalance.CTARunicRewards.ContainsKey(cta))
        {
            CTAData[cta].completed = true;

            if (GameBalance.gameBalance.CTARunicRewards[cta] > 0)
            {
                // Dust is awarded at once; only the reward animation waits for rewardDelay
                // seconds.
                RunicDust.Award(GameBalance.gameBalance.CTARunicRewards[cta], RunicDust.RunicRewardOrigins.SocialCTAs);
                GameLogic.Instance.StartCoroutineWithDelay(
                    () =>
                    {
                        UIScreenManager.Instance.Show(UIRunicRewardAnimation.PrefabScreenName);
                        UIScreenManager.Instance.GetScreenComponent<UIRunicRewardAnimation>().SetRunicCount(GameBalance.gameBalance.CTARunicRewards[cta]);
                    }
                    , rewardDelay);
            }
        }
    }

    public static void SuspendCTA(ConditionalCTA cta)
    {
        CTAData[cta].snoozing = true;
        CTAData[cta].lastSnoozeDayOfTheYear = UnbiasedTime.Instance.UtcNow().DayOfYear;
        // Clamped to the last map index, so repeated snoozes stay at the longest pause.
        CTAData[cta].currentSnoozeMapIndex = Math.Min(
            CTAData[cta].currentSnoozeMapIndex + 1,
            GameBalance.gameBalance.CTASuspendMap.Length - 1
        );
    }

    public static void RemoveCTALineRef(ConditionalCTA cta)
    {
        if (Instance.CTALines.ContainsKey(cta))
            Instance.CTALines.Remove(cta);

        // Same off-rule as RefreshBackgroundUI, run at once so the frame is not left dark until
        // the next timer tick.
        if ( Instance.CTALines.Count == 0 &&
             Instance.ButtonBackground.enabled )
        {
            // the background is on, but we have no CTA:s to display, turn it off..
            Instance.ButtonBackground.enabled = false;
        }
    }

    public static void Deserialize(List<ConditionalCTAData> saveDataConditionalCTAData)
    {
        // When we are loading the game we might actually get save data for non existing CTAType entries
        // because we just removed an option, so we put them in a list of data entries here, we parse this list
        // first on startup when the game scene is set up (when we load the game, not when it's saved initially)
        saveDataListCTA = saveDataConditionalCTAData;

        // Loaded data is applied now only in the main scene; elsewhere it waits in saveDataListCTA
        // for Awake.
        if (SceneController.IsMainScene())
            InitSaveData();
    }

    public static List<ConditionalCTAData> Serialize()
    {
        return CTAData.Values.ToList();
    }

    /// <summary>
    /// Just a function to put down all the loaded saveData to our working data. This can be called from either
    /// a complete Deserialize sequence or independent from it - since the ctaType is badly checked for when the safeData is loaded.
    /// </summary>
    private static void InitSaveData()
    {
        if (saveDataListCTA != null && saveDataListCTA.Count > 0)
        {
            foreach (var data in saveDataListCTA)
            {
                // Uses the indexer, not Add, so loaded entries replace defaults and types no
                // longer in the enum can be stored without throwing.
                CTAData[data.ctaType] = data;
            }
        }
    }

    /// <summary>
    /// Joins each type name with its completed flag; snooze fields are left out, so snooze-only
    /// changes give the same string. A null or empty list gives "".
    /// </summary>
    public static string GetHashString(List<ConditionalCTAData> cList)
    {
        string hashString = "";
        if (cList != null && cList.Count > 0)
        {
            foreach (var cData in cList)
            {
                hashString += cData.ctaType.ToString() + cData.completed.ToString();
            }
        }
        return hashString;
    }
    
    /// <summary>
    /// Tries every type, but snoozed types and types already shown are still skipped.
    /// </summary>
    public void _debug_SpawnAllCTAS()
    {
        foreach (ConditionalCTA cta in Enum.GetValues(typeof(ConditionalCTA)))
        {
            SpawnCTA(cta);
        }
    }
}
