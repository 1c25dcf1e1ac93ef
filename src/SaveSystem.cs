/*
 * Routes save, load, load-completed and reset requests through static events, so callers never
 * refer to the storage backend. Init subscribes MobileSaveSystem's handlers to the save, load and
 * reset events. Each raiser does nothing while its event has no subscribers, so calls made before
 * Init are silently dropped. DestructiveGameReset chains these calls into a full wipe, a reload
 * behind a fade, and a tutorial restart or skip.
 */
using System;
using System.Collections.Generic;

public static class SaveSystem
{
    public static event Action<string, bool> SaveEvent;
    public static event Action LoadEvent;
    public static event Action LoadCompletedEvent;
    public static event Action ResetGameEvent;

    /// <summary>
    /// Each call adds another subscription, so calling this twice makes every save, load and reset
    /// run twice.
    /// </summary>
    public static void Init()
    {
        SaveEvent += MobileSaveSystem.Save;
        LoadEvent += MobileSaveSystem.Load;
        ResetGameEvent += MobileSaveSystem.ResetGame;
    }

    public static void Save(string path,bool isClosing=false)
    {
        if (SaveEvent != null)
        {
            SaveEvent(path, isClosing);
        }
    }

    public static void Load()
    {
        if (LoadEvent != null)
        {
            LoadEvent();
        }
    }

    /// <summary>
    /// Init does not subscribe anything to this event; only other subscribers react to it.
    /// </summary>
    public static void LoadCompleted()
    {
        if (LoadCompletedEvent != null)
        {
            LoadCompletedEvent();
        }
    }

    public static void ResetGame()
    {
        if (ResetGameEvent != null)
        {
            ResetGameEvent();
        }
    }

    /*
    * Destructive game reset
    * Only call this as a result of a direct, unambiguous player action
    *  Parameters
    *      Skip Tutorial: Don't start over from the beginning
    */
    public static void DestructiveGameReset(bool skipTutorial = false)
    {
        // Only the synchronous steps are covered; exceptions inside the fade callback or the
        // delayed actions occur later, outside this try.
        try
        {
            //Log event for error tracing
            Analytics.LogEvent(AnalyticsEvent.ResetGame, null);

            //Need to backup the cloud
            PlatformCloudSave.BackupToCloud();
            // The cloud backup is requested before the cloud is reset.
            PlatformCloudSave.ResetCloud();

            GameData.resetData();
            SaveSystem.ResetGame();
            // The reset state is saved before the fade callback raises Load, so the reload follows
            // the wipe.
            SaveSystem.Save(UnityEngine.Application.persistentDataPath);

            // Cleared so the game does not count the wiped session as a successful load.
            GameData.loadSucceeded = false;
            UIScreenManager.Instance.BackToRoot();
            UIScreenManager.Instance.DestroyAllScreens();
            UIScreenManager.Instance.DelayShow("Main");

            //Fade Reset
            FadeGUI.Instance.LoadWithAnimation(delegate {

                SaveSystem.Load();

                if (!skipTutorial)
                {
                    GameLogic.Instance.StartCoroutineWithDelay(delegate ()
                    {
                        // Marks the first tutorial unfinished, then rebuilds it from the root
                        // screen one second after the reload.
                        GameData.tutorialsCompleted[0] = false;
                        UIScreenManager.Instance.BackToRoot();
                        FTETutorial_1.CreateTutorial();
                    }, 1.0f);
                }
                else
                {
                    GameLogic.Instance.StartCoroutineWithDelay(delegate ()
                    {
                        UITutorialManager.Instance.DestroyTutorials();
                        // Marks the first-time tutorial complete and then raises LoadCompleted for
                        // listeners.
                        TutorialController.Instance._DebugMarkFTEComplete();
                        SaveSystem.LoadCompleted();

                    }, 0.25f); //Allow game to update some stuff before going into skip prompt

                    // Set immediately, before the 0.25-second delayed action runs.
                    GUITest.resetGameEnabled = true;
                }

                //clean off any cached items we've loaded on old game session
                GameLogic.Instance.StartCoroutineWithDelay(delegate()
                {
                    // Runs on both paths, five seconds after the reload, and then unloads assets
                    // no longer referenced.
                    PFVersionCheck.ExecuteCheck(false);
                    UnityEngine.Resources.UnloadUnusedAssets();

                }, 5.0f);
            });
        }
        catch (Exception e)
        {
            Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>
            {
                { "content", "GameReset" },
                { "type", "Exception" },
                { "error" , e.Message }
            });
            
            // Any synchronous failure is logged with its message and then the application quits.
            UnityEngine.Application.Quit();
        }
    }
}
