using System;
using System.Collections.Generic;
using Fentetix;

/// <summary>
/// The fish the rod can catch in the aquatic season, each with the rod level it needs. Loaded
/// from Resources/ScriptableObjects/AquaticData.
/// </summary>
public class AquaticData : ScriptableSingleton<AquaticData>
{
    /// <summary>A fish and the rod it needs before it can be caught.</summary>
    [Serializable]
    public class FishDropRequirement
    {
        public BlockIndex fishBlock;
        /// <summary>The total level of the rod's parts needed to catch this fish.</summary>
        public int minRodLevel;

        /// <summary>True when the rod's total level reaches minRodLevel.</summary>
        public bool CanDrop()
        {
            int total = 0;
            foreach (int level in GameData.fishRodLevelArray)
                total += level;
            return total >= minRodLevel;
        }
    }

    public List<FishDropRequirement> FishDropRequirements = new List<FishDropRequirement>();
}
