using UnityEngine;

public class CreepBunnyMobItemRoll : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AudioManager.Play(ResourceManager.AudioLabel.CheeseFinding);
        // Plays the finding sound before the egg popup opens.
        UIFestiveEggPopup.CreateFestiveEgg();
    }
}
