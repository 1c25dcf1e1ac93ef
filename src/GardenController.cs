using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>The garden: its pots and whether the player has seen its info popup; the save keeps both.</summary>
public class GardenController : MonoBehaviour
{
    public static GardenController instance;

    public bool hasSeenGardenInfoPopup;
    public List<GardenPotState> gardenPotStates = new List<GardenPotState>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// The pots as one string, pot after pot (planted flag, block, planting time), for the save's
    /// hash: the same pots always give the same string.
    /// </summary>
    public string SerializeStringGardenPotStates(List<GardenPotState> potStates)
    {
        StringBuilder builder = new StringBuilder();
        if (potStates == null)
            return string.Empty;
        foreach (GardenPotState pot in potStates)
        {
            if (pot == null)
                continue;
            builder.Append(pot.isPlanted ? 1 : 0).Append((int)pot.plantedBlock).Append(pot.plantedTimeTicks).Append(';');
        }
        return builder.ToString();
    }
}
