/*
 * Plays the glass pickaxe's power effect. When pickaxe power turns Active it rumbles, shakes the
 * camera, swaps in a broken texture, grants glass blocks with pop animations and unlocks an
 * achievement. When power ends it puts back the earlier texture after five seconds. Both paths are
 * coroutines started from the power event subscribed in Start.
 */
using System.Collections;
using UnityEngine;

public class glassPickaxe : MonoBehaviour
{
    [SerializeField]
    private Texture glassBreakTexture;

    [SerializeField]
    private AudioClip rumbleAudio;

    public ParticleSystem GlassParticleSystem = null;

    private ParticleSystem.MainModule mainmodule;

    private Texture defaultGlassTexture;
    private Material defaultGlassMaterial;

    void Start()
    {
        mainmodule = GlassParticleSystem.main;
        // Renderer.material returns this renderer's own material instance, so the texture swaps
        // affect only this object.
        defaultGlassMaterial = GetComponent<Renderer>().material;
        PickaxePowerController.PickaxePowerEvent += CheckPowerEvent;
    }

    private void OnDestroy()
    {
        PickaxePowerController.PickaxePowerEvent -= CheckPowerEvent;
    }

    private void CheckPowerEvent(PickaxePowerController.PowerState powerState)
    {
        if (powerState == PickaxePowerController.PowerState.Active)
        {
            StartCoroutine(breakEffect());
        }
        else if (powerState == PickaxePowerController.PowerState.End)
        {
            StartCoroutine(restorePickaxeTexture());
        } 
    }

    private IEnumerator breakEffect()
    {
        // Scales particle gravity to the game's current gravity relative to Earth's 9.8, so a
        // gravity of 4.9 gives half the gravity.
        mainmodule.gravityModifierMultiplier = GameData.CurrentGravity / 9.8f;

        // Captured before the swap on every Active event so that restorePickaxeTexture can put it
        // back; the broken texture still shown from the last power is not taken as the default.
        if (defaultGlassMaterial.mainTexture != glassBreakTexture) defaultGlassTexture = defaultGlassMaterial.mainTexture;
        AudioManager.Play(rumbleAudio);

        yield return new WaitForSeconds(0.5f);
        EZCameraShake.CameraShaker.Instance.ShakeOnce(3f, 16.29f, 2f, 2f, new Vector3(0.4f, 0.15f, 0f), new Vector3(0f, 0f, 0f));

        yield return new WaitForSeconds(1.5f);
        defaultGlassMaterial.mainTexture = glassBreakTexture;

        int blocksToAdd = 10;

        // A BlockAdder stat of 3 gives 30 glass. A stat of 0 or less keeps the base of 10, and the
        // cast drops any fraction.
        if (StatController.CalculatedStats[Stat.BlockAdder] > 0)
        {
            blocksToAdd *= (int)StatController.CalculatedStats[Stat.BlockAdder];
        }

        GameData.AddBlockToInventory(BlockIndex.Glass, blocksToAdd);
        ResourceManager.inventoryPop.TweenKillFeedPopCanvas(BlockIndex.Glass, blocksToAdd);
        // Ten icon pops play 0.1 seconds apart, whatever amount was awarded.
        for (int i = 0; i < 10; i++)
        {
            ResourceManager.inventoryPop.AddPopCanvas(BlockLevelManager.BlockDataDict[BlockIndex.Glass].Icon, 1, true);
            yield return new WaitForSeconds(0.1f);
        }

        Achievements.UnlockSpecial(Achievements.SpecialAchievementEvent.GlassPickBreak);
    }

    private IEnumerator restorePickaxeTexture()
    {
        yield return new WaitForSeconds(5f);
        defaultGlassMaterial.mainTexture = defaultGlassTexture;
    }
}
