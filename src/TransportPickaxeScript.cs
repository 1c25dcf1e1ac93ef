/*
 * Sends the player to the next biome to unlock while remembering the last ordinary biome, and ends
 * an active pickaxe power once the biome later changes to anything other than that target.
 * ResetBiomeLocation, also run on destroy, returns from a special or locked biome to the
 * remembered one, or to Plain when that one is itself special or locked.
 */
using UnityEngine;

public class TransportPickaxeScript : MonoBehaviour {

    Biomes biomeSetOn;
    Biomes biomeToTransportTo;

    public void TransportToNextBiome()
    {
        // Special non-cannon biomes are not recorded, so biomeSetOn keeps the last ordinary biome
        // across repeated transports.
        if (!BiomeController.IsBiomeSpecialNonCannon(BiomeController.CurrentBiome.biomeLocation))
        {
            biomeSetOn = BiomeController.CurrentBiome.biomeLocation;
        }

        biomeToTransportTo = BiomeController.GetNextBiomeToUnlock();

        BiomeController.SetBiome(biomeToTransportTo, true, true, false);

        // Removing before adding leaves exactly one subscription however many times this is
        // called.
        BiomeController.BiomeChange -= BiomeSwitchCheck;
        BiomeController.BiomeChange += BiomeSwitchCheck;
    }
    
    public void ResetBiomeLocation()
    {
        if (BiomeController.IsBiomeSpecialNonCannon(BiomeController.CurrentBiome.biomeLocation) || !BiomeController.IsBiomeUnlocked(BiomeController.CurrentBiome.biomeLocation))
        {
            if (!BiomeController.IsBiomeSpecialNonCannon(biomeSetOn) && BiomeController.IsBiomeUnlocked(biomeSetOn))
            {
                BiomeController.SetBiome(biomeSetOn, true, true, false);
            }
            else
            {
                BiomeController.SetBiome(Biomes.Plain, true, true, false);
            }
        }
    }

    void BiomeSwitchCheck()
    {
        // A change to the target biome itself is ignored; the first change elsewhere unsubscribes
        // and ends the power if it is active.
        if(BiomeController.CurrentBiome.biomeLocation == biomeToTransportTo)
        {
            return;
        }

        BiomeController.BiomeChange -= BiomeSwitchCheck;

        if(PickaxePowerController.IsActive)
        {
            PickaxePowerController.SetState(PickaxePowerController.PowerState.End);
        }
    }

    private void OnDestroy()
    {
        ResetBiomeLocation();
        BiomeController.BiomeChange -= BiomeSwitchCheck;
    }
}
