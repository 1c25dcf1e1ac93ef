using System;
using System.Collections;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// The game's start: Awake makes it the one Instance, Start sets the game going, and the game is
/// saved when the application is paused or quits.
/// </summary>
public class GameLogic : MonoBehaviour
{
    public static GameLogic Instance;

    // Passes and spacing of MultiPassScreenOrientationCheck: a full-screen ad or offerwall can
    // hand the screen back in another orientation a moment after it reports closed.
    const int OrientationCheckPasses = 3;
    const float OrientationCheckSpacing = 0.5f;
    const string IdleIncomeTimer = "IdleIncome";

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(TimerController.Run());
        BiomeController.SetBiome(Biomes.Plain);
        GameBalance.CheckLocalBalance();
        LoadSave();
        GameData.updatePPS();
        // The first-time tutorial runs until the pick store's tutorial chest is given.
        if (TutorialController.IsTutorialEnabled(TutorialType.FTE6_pickstore))
            FTETutorial_1.CreateTutorial();
        ChestDiscoverController walls = ChestDiscoverController.instance; // made on first use: broken blocks count from the first start
        TimerController.AddStartTimer(IdleIncomeTimer, 1f, 1f, true, EarnIdleIncome);
        TimerController.AddStartTimer("PickStore", 1f, 1f, true, PickSyncController.UpdateController);
        StartServices();
        StartEvents();
        SaveSystem.LoadCompleted();
        GearStore.UpdateRows();
        SceneController.MainSceneStarted();
        ShowReturnReward();
    }

    /// <summary>Each second: the picks per second, and the idle hit on the block.</summary>
    void EarnIdleIncome()
    {
        GameData.EarnPicks(GameData.rawPPS);
        if (IdleDamageController.currentIdleHitDamage > 0d)
            BlockLevelManager.Instance.BlockLevelHit(IdleDamageController.currentIdleHitDamage);
    }

    void Update()
    {
        GUIextensions.CheckScreenSize();
    }

    /// <summary>Runs the action once that many seconds of game time have passed.</summary>
    public Coroutine StartCoroutineWithDelay(Action action, float delay)
    {
        return StartCoroutine(RunWithDelay(action, delay));
    }

    IEnumerator RunWithDelay(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    /// <summary>
    /// Puts the screen back into the game's portrait orientation, now and on a few later passes,
    /// after something outside the game (an ad, the offerwall) had the screen.
    /// </summary>
    public static void MultiPassScreenOrientationCheck()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        if (Instance != null)
            Instance.StartCoroutine(OrientationPasses());
    }

    static IEnumerator OrientationPasses()
    {
        for (int pass = 1; pass < OrientationCheckPasses; pass++)
        {
            yield return new WaitForSecondsRealtime(OrientationCheckSpacing);
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
            Save(false);
    }

    void OnApplicationQuit()
    {
        Save(true);
    }

    void Save(bool isClosing)
    {
        SaveSystem.Save(Application.persistentDataPath, isClosing);
        PlayerPrefs.Save();
    }

    // ---- Services: the app store and the login to the game's server ----

    /// <summary>
    /// Starts the app store and logs in to the game's server. A device that has no custom ID yet
    /// and no platform sign-in (no Steam user) first gets an account of its own under a new
    /// custom ID; every later start logs in with that ID.
    /// </summary>
    void StartServices()
    {
        IAPController.Initialize();
        if (string.IsNullOrEmpty(GameData.CustomID) && Fentetix.Common.IsAllZeros(PlatformController.DeviceID()))
            CreateDeviceAccount();
        else
            PFAuthController.PlayFabAuth(false, null, OnLoginFailed);
    }

    /// <summary>
    /// Creates the device's account under a new custom ID, keeps the ID, and then logs in with it
    /// through PFAuthController.
    /// </summary>
    static void CreateDeviceAccount()
    {
        string customId = Guid.NewGuid().ToString();
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest
        {
            TitleId = PlayFabSettings.TitleId,
            CustomId = customId,
            CreateAccount = true
        }, delegate(LoginResult result)
        {
            GameData.CustomID = customId;
            PlayerPrefs.Save();
            PFAuthController.PlayFabAuth(true, null, OnLoginFailed);
        }, delegate(PlayFabError error)
        {
            Analytics.LogPFError("Auth-NewCustomID", error);
            OnLoginFailed();
        });
    }

    static void OnLoginFailed()
    {
        Debug.LogWarning("Login failed: the game goes on offline.");
    }

    // Seasonal events and buffs

    /// <summary>
    /// Reads the server's event data at every login and checks the season each minute; the buff
    /// season's controller counts its buff down.
    /// </summary>
    void StartEvents()
    {
        PFAuthController.OnLoginEvent -= LoadServerEvents;
        PFAuthController.OnLoginEvent += LoadServerEvents;
        EventController.Initialize();
        BuffEventController buffs = BuffEventController.instance; // the instance is made on first use
    }

    static void LoadServerEvents()
    {
        EventController.LoadServerEvents();
    }

    // Save and load
    static bool s_saveSystemInitialized;

    /// <summary>
    /// Sets the save system up (once: its events are static) and loads the player's save, before
    /// the systems read the player's state; the main scene has then started.
    /// </summary>
    static void LoadSave()
    {
        if (!s_saveSystemInitialized)
        {
            SaveSystem.Init();
            s_saveSystemInitialized = true;
        }
        SaveSystem.Load();
        s_secondsAway = GameData.loadSucceeded ? (int)Math.Max(0d, (DateTime.UtcNow - GameData.lastSaveTime).TotalSeconds) : 0;
        SceneController.MainSceneStarted();
    }

    static int s_secondsAway;

    /// <summary>The "while you were away" reward, when the player was away long enough since the last save.</summary>
    static void ShowReturnReward()
    {
        if (UIReturnRewardScreen.EnoughSecondsToShow(s_secondsAway))
            UIReturnRewardScreen.CreateReward(s_secondsAway, BiomeController.CurrentBiome.biomeLocation);
        s_secondsAway = 0;
    }
}
