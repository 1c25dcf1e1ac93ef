/*
 * Swaps a material's main texture, either for good or for a short time, and puts back the texture
 * found at Start when destroyed. In InstanceMaterial mode it edits the same material that the
 * linked MaterialColorHelper returns from GetMaterialUsed. Timed swaps run as coroutines that save
 * the current texture, show the new one, wait, and put the saved one back. While one is running,
 * isChanging makes new timed swaps be ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// WARNING USING MATERIAL INSTANCE WILL CLONE ONE OF THE MATERIALS FOR YOU!
/// Dont use material instance if you don't need it, it causes some lags, don't use this for stuff like mobs
/// especially, since mobs are so common
/// </summary>
public class MaterialTextureHelper : MonoBehaviour
{
    public enum Mode
    {
        SharedMaterial,
        InstanceMaterial
    };
    public Mode CurrentMode;
    public MaterialColorHelper MaterialColorHelperInstance;

    public Material MaterialToChangeTexture;
    /// <summary>
    /// A fixed 0.1-second wait used by the frame swap; DelayInSeconds sets the length of the other
    /// timed swap.
    /// </summary>
    private WaitForSeconds HitWaitForSeconds = new WaitForSeconds(0.1f);
    public float DelayInSeconds;
    private bool isChanging;
    public List<Texture> TexturesToUse = new List<Texture>();
    private Texture originalTextureToUseEditor;

    public void ChangeTextureOfMaterial(Texture textureToUse)
    {
        if (isChanging)
        {
            // A permanent swap overrides a timed one. Stopping the coroutine keeps it from later
            // putting the old texture back over the new one.
            StopAllCoroutines();
            isChanging = false;
        }
        MaterialToChangeTexture.mainTexture = textureToUse;
    }

    private void Start()
    {
        if (CurrentMode == Mode.InstanceMaterial)
        {
            MaterialToChangeTexture = MaterialColorHelperInstance.GetMaterialUsed();
        }
        
        // Read once, after the InstanceMaterial swap, so OnDestroy undoes edits made to whichever
        // material this component changes.
        originalTextureToUseEditor = MaterialToChangeTexture.mainTexture;
    }

    private void OnDestroy()
    {
        MaterialToChangeTexture.mainTexture = originalTextureToUseEditor;
    }

    public void ChangeTextureOfMaterialForSecondsRandom(float seconds)
    {
        // The wait length comes from DelayInSeconds. An empty TexturesToUse makes this list lookup
        // throw.
        Texture randomTextureToUse = TexturesToUse[Random.Range(0, TexturesToUse.Count)];
        if (!isChanging)
        {
            StartCoroutine(delayChangeTexture(randomTextureToUse));
        }
    }

    public void ChangeTextureOfMaterialRandom()
    {
        Texture randomTextureToUse = TexturesToUse[Random.Range(0, TexturesToUse.Count)];
        ChangeTextureOfMaterial(randomTextureToUse);
    }

    public void ChangeTextureOfMaterialForDefinedSeconds(Texture textureToUse)
    {
        if (!isChanging)
        {
            StartCoroutine(delayChangeTexture(textureToUse));
        }
    }

    System.Collections.IEnumerator delayChangeTexture(Texture textureToUse)
    {
        isChanging = true;
        // Saved for each swap, so the restore brings back whatever texture was showing when this
        // swap began.
        Texture originalTexture = MaterialToChangeTexture.mainTexture;
        MaterialToChangeTexture.mainTexture = textureToUse;
        yield return new WaitForSeconds(DelayInSeconds);
        MaterialToChangeTexture.mainTexture = originalTexture;
        isChanging = false;
    }

    public void ChangeTextureOfMaterialForFrame(Texture textureToUse)
    {
        if (!isChanging)
        {
            StartCoroutine(changeTextureForFrame(textureToUse));
        }
    }

    System.Collections.IEnumerator changeTextureForFrame(Texture textureToUse)
    {
        isChanging = true;
        Texture originalTexture = MaterialToChangeTexture.mainTexture;
        MaterialToChangeTexture.mainTexture = textureToUse;
        yield return HitWaitForSeconds;
        MaterialToChangeTexture.mainTexture = originalTexture;
        isChanging = false;
    }
}
