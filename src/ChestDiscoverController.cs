using UnityEngine;

/// <summary>
/// Finding chests by breaking walls: every broken block adds to wallBrokenProgress, and at
/// GameBalance.chestDiscoveryBlockCounter the next chest of the found-chest bag goes into a free
/// slot (progress starts over; it waits at the mark while no slot is free).
/// </summary>
public class ChestDiscoverController : M8.SingletonBehaviour<ChestDiscoverController>
{
    public int wallBrokenProgress;

    void OnEnable()
    {
        BlockLevelManager.Instance.OnBlockBreak += OnBlockBreak;
    }

    void OnDisable()
    {
        BlockLevelManager.Instance.OnBlockBreak -= OnBlockBreak;
    }

    void OnBlockBreak(BlockIndex block)
    {
        int required = GameBalance.gameBalance.chestDiscoveryBlockCounter;
        if (wallBrokenProgress < required)
            wallBrokenProgress++;
        if (wallBrokenProgress < required)
            return;
        ChestController chests = ChestController.instance;
        if (!chests.chests.Exists(c => c.chestState == ChestState.closed))
            return;
        ChestSize size = chests.DiscoverNextChest();
        if (chests.TryAddChest(size))
        {
            wallBrokenProgress = 0;
            UIScreenManager.Instance.Show(UIChestDiscoverAnimation.PrefabScreenName);
            UIChestDiscoverAnimation screen = UIScreenManager.Instance.GetScreenComponent<UIChestDiscoverAnimation>();
            if (screen != null)
                screen.SetChestIcon(size);
        }
    }
}
