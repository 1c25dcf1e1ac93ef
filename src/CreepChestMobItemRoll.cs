/*
 * On start, rolls the next chest size and shows the chest-discovery screen with that chest's icon
 * only if the chest controller accepts the chest.
 */
using UnityEngine;

public class CreepChestMobItemRoll : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ChestSize chestSize = ChestController.instance.DiscoverNextChest();

        if (ChestController.instance.TryAddChest(chestSize))
        {
            UIScreenManager.Instance.Show(UIChestDiscoverAnimation.PrefabScreenName);
            UIScreenManager.Instance.GetScreenComponent<UIChestDiscoverAnimation>().SetChestIcon(chestSize);
        }

    }
}
