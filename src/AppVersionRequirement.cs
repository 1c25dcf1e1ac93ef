using System;
using UnityEngine;

[Serializable]
public class AppVersionRequirement
{
    private const string GameVersion = "5.11.09";

    public string minAppVersion;

    public bool IsAppVersionRequirementsMet()
    {
        // Identical strings pass without parsing, so an exact match needs no valid version format.
        if (GameVersion == minAppVersion) return true;
        if (!string.IsNullOrEmpty(GameVersion) && !string.IsNullOrEmpty(minAppVersion))
        {
            string[] gameVersionSegments = GameVersion.Split('.');
            string[] minAppVersionSegments = minAppVersion.Split('.');

            // require both versions to be valid (2-4 segments jammed together with .s)
            if (gameVersionSegments.Length >= 2 && gameVersionSegments.Length <= 4
                && minAppVersionSegments.Length >= 2 && minAppVersionSegments.Length <= 4
            )
            {
                Version gameVersion = new Version(GameVersion);
                Version minVersionReq = new Version(minAppVersion);
                // Compares part by part numerically, so "5.11.09" meets "5.11.8" because 09 reads
                // as 9.
                return gameVersion >= minVersionReq;
            }//end if valid versions
        }//end if game version and min version are not null and not empty

        // A null, empty or wrongly segmented minimum fails the requirement.
        return false;
    }//end IsAppVersionRequirementsMet
}
