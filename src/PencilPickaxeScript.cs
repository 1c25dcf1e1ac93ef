using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The magic pencils: each unlocks gestures, and the pencil codes give a one-time runic and
/// ender pearl reward; the save keeps all of it.
/// </summary>
public class PencilPickaxeScript : MonoBehaviour
{
    /// <summary>Gestures unlocked, by pencil pickaxe.</summary>
    public static Dictionary<Pickaxe, List<string>> GesturesUnlocked = new Dictionary<Pickaxe, List<string>>();

    public static bool HasReceivedRunic;
    public static bool HasReceivedEnderPearls;
    public static bool HasEnteredPencilCode;

    /// <summary>A copy of the gestures the pencil has unlocked; empty when it has none.</summary>
    public static List<string> SerializeListOfGesturesUnlocked(Pickaxe pencil)
    {
        List<string> gestures;
        if (GesturesUnlocked.TryGetValue(pencil, out gestures))
            return new List<string>(gestures);
        return new List<string>();
    }
}
