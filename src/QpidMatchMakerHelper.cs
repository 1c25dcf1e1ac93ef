using UnityEngine;

/// <summary>
/// The matchmaking boss's game: of its look-alike creeps, the one it rolled is the one to tap.
/// </summary>
public class QpidMatchMakerHelper : MonoBehaviour
{
    /// <summary>The creep rolled as the match; boss mobs of other types leave without effect.</summary>
    public static MobType CurrentRolledMob;
}
