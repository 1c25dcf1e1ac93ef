/*
 * Awards ender pearls through a delayed visual sequence, triggered two ways. Each prestige awards
 * the LegendaryContraptionOfTheEnd item's level, and each rise in that item's level awards the
 * current prestige level. ShowContraption waits a second, pulses the item sprite, waits another
 * second, shows the amount in a text effect for five seconds, then awards the pearls.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class LegendaryContraptionOfTheEndScript : MonoBehaviour
{
    public GameObject ChildEffectGameObject;

    public Sprite LegendaryContraptionSprite;

    //We need to see if a mythical item has been upgraded
    int currentMachineLevel;

    private void Start()
    {
        PrestigeController.PrestigeEvent += prestigeEvent;

        MythicalBlockController.OnMythicalMachineUpgrade += mythicalMachineUpgrade;

        // Cached so mythicalMachineUpgrade can tell whether this item's level has actually risen.
        currentMachineLevel = MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.LegendaryContraptionOfTheEnd].playerData.Level;
    }

    private void OnDestroy()
    {
        PrestigeController.PrestigeEvent -= prestigeEvent;
        MythicalBlockController.OnMythicalMachineUpgrade -= mythicalMachineUpgrade;
    }

    void prestigeEvent()
    {
        StartCoroutine(ShowContraption(MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.LegendaryContraptionOfTheEnd].playerData.Level));
    }

    void mythicalMachineUpgrade()
    {
        // Only an increase counts, and the cache is updated before awarding so the same upgrade is
        // not awarded twice.
        if (MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.LegendaryContraptionOfTheEnd].playerData.Level > currentMachineLevel)
        {
            currentMachineLevel = MythicalBlockController.MythicalItemDefinitions[MythicalPPSItemType.LegendaryContraptionOfTheEnd].playerData.Level;
            AwardContraption();
        }
    }
    
    public void AwardContraption()
    {
        StartCoroutine(ShowContraption(PrestigeController.Level));

        UIScreenManager.Instance.CheckBackToRoot();
    }

    IEnumerator ShowContraption(int awardAmount)
    {
        // StartCoroutine ties this sequence to the component, so destroying it during the waits
        // stops the award.
        yield return new WaitForSeconds(1f);

        ResourceManager.imagePulse.ShowIndicatorSprite(LegendaryContraptionSprite, 0);

        yield return new WaitForSeconds(1f);

        GameObject effect = Instantiate(this.ChildEffectGameObject);

        // Example: an awardAmount of 4 shows "+4".
        effect.GetComponentInChildren<TextMeshProUGUI>().text = '+' + awardAmount.ToString();

        Destroy(effect, 5f);

        // The pearls are awarded as soon as the effect is spawned, not after its five seconds.
        EnderPearls.Award(awardAmount);
    }
}
