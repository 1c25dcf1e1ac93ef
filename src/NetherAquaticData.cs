using UnityEngine;

/// <summary>
/// The fish of the nether aquatic season: the same form as AquaticData, loaded from
/// Resources/ScriptableObjects/NetherAquaticData.
/// </summary>
public class NetherAquaticData : AquaticData
{
    static NetherAquaticData instance;

    /// <summary>The nether season's fish table, loaded on first use.</summary>
    public static new NetherAquaticData Instance
    {
        get
        {
            if (instance == null)
                instance = Resources.Load<NetherAquaticData>("ScriptableObjects/NetherAquaticData");
            return instance;
        }
    }
}
