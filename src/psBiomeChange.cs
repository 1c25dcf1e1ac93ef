/*
 * Plays the transition effect for a biome change and then commits the change. changeBiome starts a
 * coroutine that waits the given delay, then tints the biome particle system and plays that
 * biome's sound; Mesa, Ocean and Moon use a separate effect or a wait instead. Afterwards it shows
 * the default particles or a screen fade, waits half a second, resets the block crack and finally
 * calls BiomeController.SetBiome. The shouldPlayDefaultParticleSystem field carries the per-biome
 * choice from the switch to this shared ending.
 */
using System.Collections;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using PlayFab;

public class psBiomeChange : MonoBehaviour
{
    [SerializeField]
    private AudioClip plainBiomeAudioEffect;

    [SerializeField]
    private AudioClip desertBiomeAudioEffect;

    [SerializeField]
    private AudioClip snowBiomeAudioEffect;

    [SerializeField]
    private AudioClip caveBiomeAudioEffect;

    [SerializeField]
    private AudioClip netherBiomeAudioEffect;

    [SerializeField]
    private AudioClip mesaBiomeAudioEffect;

    [SerializeField]
    private AudioClip jungleBiomeAudioEffect;

    [SerializeField]
    private AudioClip moonBiomeAudioEffect;

    [SerializeField]
    private AudioClip winterBiomeAudioEffect;

    public ParticleSystem biomePS;

    private bool shouldPlayDefaultParticleSystem = true;

    /// <summary>
    /// Changes biome and changes the main ParticleSystems start
    /// color to match the new biome
    /// </summary>
    /// <param name="rBiome"></param>
    public void changeBiome(Biomes rBiome, float delay = 0f)
    {
        StartCoroutine(psChangeBiome(rBiome, delay));
    }

    IEnumerator psChangeBiome(Biomes rBiome, float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        // MainModule is a struct view onto the particle system, so setting startColor through this
        // copy changes the system itself.
        ParticleSystem.MainModule mainPS = biomePS.main;

        switch (rBiome)
        {
            case Biomes.Desert:
                mainPS.startColor = new Color(0.87f, 0.87f, 0.4f, 1.0f);

                AudioManager.Play(desertBiomeAudioEffect);

                break;
            case Biomes.Snow:
                mainPS.startColor = new Color(1f, 1f, 1f);

                // Snow uses the winter sound during the Winter and NewYear seasons.
                if(EventController.ACTIVE_SEASON == SpecialEvent.Winter || EventController.ACTIVE_SEASON == SpecialEvent.NewYear)
                {
                    AudioManager.Play(winterBiomeAudioEffect);
                }
                else
                {
                    AudioManager.Play(snowBiomeAudioEffect);
                }

                break;
            case Biomes.Cave:
                mainPS.startColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

                AudioManager.Play(caveBiomeAudioEffect);

                break;
            case Biomes.Plain:
                mainPS.startColor = new Color(0.08f, 0.5f, 0.0f);

                AudioManager.Play(plainBiomeAudioEffect);
                
                break;
            case Biomes.Nether:
                mainPS.startColor = new Color(0.32f, 0.0f, 0.32f);

                AudioManager.Play(netherBiomeAudioEffect);

                break;
            case Biomes.Mesa:
                shouldPlayDefaultParticleSystem = false;

                // Mesa loads and spawns its own effect prefab and adds half a second to the
                // sequence; no tint or sound is set for it here.
                Instantiate(Resources.Load("Prefabs/Biomes/MesaBiomeEffect"));

                yield return new WaitForSeconds(0.5f);

                break;
            case Biomes.Jungle:
                mainPS.startColor = new Color(0.49f, 1f, 0);

                AudioManager.Play(jungleBiomeAudioEffect);

                break;
            case Biomes.Ocean:
                shouldPlayDefaultParticleSystem = false;

                // The ocean effect is created only once and kept in ResourceManager, so later
                // ocean changes reuse it.
                if(ResourceManager.OceanBiomeEffect == null)
                {
                    ResourceManager.OceanBiomeEffect = Instantiate(Resources.Load("Prefabs/Biomes/OceanBiomeEffect")) as GameObject;
                }

                break;
            case Biomes.Moon:
                shouldPlayDefaultParticleSystem = false;

                yield return new WaitForSeconds(1.75f);

                break;
            // Any biome without its own case, such as Mars, gets green particles and the plain
            // sound.
            default:
                mainPS.startColor = new Color(0.0f, 0.5f, 0.00f);

                AudioManager.Play(plainBiomeAudioEffect);

                break;
        }

        if (shouldPlayDefaultParticleSystem)
        {
            // Quality setting 0 swaps the particle burst for a screen fade in the same start
            // color.
            if (GameData.gfxQualitySetting == 0)
            {
                FadeGUI.FadeInWithHold(0.25f, 0.5f, mainPS.startColor.color);
            }
            else
            {
                biomePS.Play();
            }
        }

        yield return new WaitForSeconds(0.5f);

        BlockLevelManager.Instance.ResetCrack();

        // Timing example: changeBiome(Biomes.Moon, 1f) reaches this line after 1 + 1.75 + 0.5 =
        // 3.25 seconds, and Desert with no delay reaches it after 0.5 seconds.
        BiomeController.SetBiome(rBiome, false);   
        
        // Resetting so this doesn't mess up the next biome change
        shouldPlayDefaultParticleSystem = true;
    }
}
