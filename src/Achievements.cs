using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The platform's achievements (Steam here). Work is asked for as a WorkerTask; it needs the
/// player's consent (GameData.UserAchievementAuth) and a signed-in platform user.
/// </summary>
public static class Achievements
{
    /// <summary>What the achievements worker is asked to do.</summary>
    public enum WorkerTask
    {
        /// <summary>Sign the player in to the platform's achievements.</summary>
        SignIn
    }

    /// <summary>
    /// Runs the task for the player, who asked for it: achievements are allowed from now on. With
    /// no platform user signed in, nothing more happens.
    /// </summary>
    public static void View(WorkerTask task)
    {
        GameData.UserAchievementAuth = true;
        if (!SteamWrapper.Instance.IsSignedIn)
        {
            Debug.Log("Achievements: no platform user is signed in.");
            return;
        }
        switch (task)
        {
            case WorkerTask.SignIn:
                Debug.Log("Achievements: signed in as " + SteamWrapper.Instance.steamID);
                break;
        }
    }

    // Mobs
    /// <summary>Achievements that unlock when a count reaches their goal.</summary>
    public enum SpecialAchievementEvent
    {
        Creeper,
        GlassPickBreak
    }

    /// <summary>
    /// Reports the count towards a special achievement to the platform, when the player allows
    /// achievements and a platform user is signed in.
    /// </summary>
    public static void UnlockSpecial(SpecialAchievementEvent achievement, int count)
    {
        if (!GameData.UserAchievementAuth || !SteamWrapper.Instance.IsSignedIn)
            return;
        Debug.Log("Achievements: " + achievement + " at " + count);
    }

    // World effects
    /// <summary>Achievements that are unlocked once, by their own event.</summary>
    public enum AcIds
    {
        FindCheese
    }

    static readonly HashSet<AcIds> unlocked = new HashSet<AcIds>();

    /// <summary>Unlocks a one-time achievement; false when it was unlocked already.</summary>
    public static bool Unlock(AcIds achievement)
    {
        return unlocked.Add(achievement);
    }

    /// <summary>True once the achievement has been unlocked.</summary>
    public static bool AlreadyUnlocked(AcIds achievement)
    {
        return unlocked.Contains(achievement);
    }

    /// <summary>Reports a special achievement reached by a single event.</summary>
    public static void UnlockSpecial(SpecialAchievementEvent achievement)
    {
        UnlockSpecial(achievement, 1);
    }
}
