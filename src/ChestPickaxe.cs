/*
 * Drives the chest pickaxe model. It sets the chest and handle material textures to match the
 * pickaxe level, refreshing when the pickaxe script raises its texture update event. Every 20
 * seconds it rolls a 30 percent chance to play the chest closing animation.
 */
using System.Collections;
using UnityEngine;

public class ChestPickaxe : MonoBehaviour
{
    [SerializeField]
    private Material chestTexure, handleTexture;

    [SerializeField]
    private PickaxeScript pScript;
    private Animation chestAnimations;

    private const float CHESTOPENINTERVAL = 20f;
    private const float CHESTOPENCHANCE = 0.3f;

    private void Start()
    {
        SetChestPickaxeTexture();

        chestAnimations = this.gameObject.GetComponent<Animation>();
        InvokeRepeating("AnimateOpenCloseChest", CHESTOPENINTERVAL, CHESTOPENINTERVAL);
    }

    private void OnEnable()
    {
        pScript.TextureUpdateEvent += SetChestPickaxeTexture;
    }

    private void OnDisable()
    {
        pScript.TextureUpdateEvent -= SetChestPickaxeTexture;
    }

    public void SetChestPickaxeTexture()
    {
        int level = PickaxeController.GetLevel(Pickaxe.Chest);
        // The level is wrapped before the resource path is built. A texture that fails to load
        // leaves its material unchanged.
        level = PickaxeController.GetWrapAroundLevelForGlow(level);

        Texture2D modelImage = Resources.Load("Model/Chests/large/pickaxe_levels/pickaxe_chest_" + level + "_model") as Texture2D;
        Texture2D modelHandleImage = PickaxeController.GetModelImage(Pickaxe.Chest);

        if (modelImage != null)
        {
            chestTexure.mainTexture = modelImage;
        }

        if (modelHandleImage != null)
        {
            handleTexture.mainTexture = modelHandleImage;
        }
    }

    private void AnimateOpenCloseChest()
    {
        StartCoroutine(BeginAnimation());
    }

    private IEnumerator BeginAnimation()
    {
        // NextDouble returns a value in [0,1), so a roll of 0.3 or lower, about 30 percent of
        // rolls, plays the clip.
        if (ResourceManager.rand.NextDouble() <= CHESTOPENCHANCE)
        {
            chestAnimations.Play("ChestClose");
            yield return new WaitForSeconds(5f);
        }      
    }
}
