using System.Collections.Generic;

/// <summary>
/// The player's chest slots. Only what the mob roll reads is here: the chests and their state.
/// </summary>
public class ChestController : M8.SingletonBehaviour<ChestController>
{
    /// <summary>One chest slot and its state.</summary>
    [System.Serializable]
    public class Chest
    {
        public ChestSize chestSize;
        public ChestState chestState;
    }

    public List<Chest> chests = new List<Chest>();
}
