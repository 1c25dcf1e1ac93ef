/*
 * Fills one row of a chest's drop preview for a given chest size, using the chest drop table in
 * GameBalance. Each row is set by its dropType to show either a quantity range or a localized,
 * color-coded chance word. The row hides itself when there is nothing to show. UpdateView selects
 * the data and applies stat-based adjustments for free chests, then SetForRange or SetForChance
 * decides visibility and writes the text. Every text write goes through SetTextComponent, which
 * sets the localizer to the empty term before assigning the string.
 */
using M8;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIChestDropInfoLine : MonoBehaviour {

    public bool IsInGuaranteeArea;
    public ChestDrops.DropType dropType;
    public Image icon;
    public TextMeshProUGUI textComponent;
    public I2.Loc.Localize textLoc;

    public void DisableView() {
        gameObject.SetActive(false);
    }

    public void UpdateView( ChestSize p_size ) {
        var chestDropData = GameBalance.gameBalance.ChestDef.ChestDropsBySize[p_size];

        //default text color
        textComponent.color = Color.white;

        switch (dropType) {
            case ChestDrops.DropType.Block:
                // A block range is drops per chest times blocks per drop. For example, drops 2–4
                // and common 3–5 give 6–20.
                var min = chestDropData.BLOCK_DROP_MIN * chestDropData.BLOCK_COMMON_MIN;
                var max = chestDropData.BLOCK_DROP_MAX * chestDropData.BLOCK_COMMON_MAX;

                // For free chests, a positive ChestBlockQuantities stat scales both ends by 1 +
                // stat/100, rounded down. With stat 25, 6–20 becomes 7–25 (7.5 floors to 7).
                if (ChestController.IsFreeChest(p_size) && StatController.CalculatedStats[Stat.ChestBlockQuantities] > 0) {
                    float qp = (1.0f + (StatController.CalculatedStats[Stat.ChestBlockQuantities] / 100f));
                    min = Mathf.FloorToInt(min * qp);
                    max = Mathf.FloorToInt(max * qp);
                }

                SetForRange(min,
                           max);
                return;


            case ChestDrops.DropType.RareBlock:
                // Same product as common blocks, but using the rare per-drop counts, with a
                // rarity-colored label appended.
                int rareMin = chestDropData.BLOCK_DROP_MIN * chestDropData.BLOCK_RARE_MIN;
                int rareMax = chestDropData.BLOCK_DROP_MAX * chestDropData.BLOCK_RARE_MAX;

                SetForRange(rareMin,
                            rareMax, GetRichTextPredicate(Rarity.Rare));

                return;


            case ChestDrops.DropType.Mythical:
                // Shown only when the table gives a chance and the prestige level is above zero;
                // otherwise the row hides.
                if (chestDropData.MYTH_UI_CHANCE != UIDropChance.None && PrestigeController.Level > 0) {
                    var mythRarityPred = " <color=#00FFFF>" + I2.Loc.ScriptLocalization.Get("BIOMES/MYTHICAL") + "</color>";
                    SetForChance(chestDropData.MYTH_UI_CHANCE, mythRarityPred);
                } else {
                    DisableView();
                }
                return;

            case ChestDrops.DropType.Ability:

                var abilityDropChance = chestDropData.ABILITY_UI_CHANCE;
                // For a free chest, a ChestAbilityFind stat of 9 or more shows Mid whatever chance
                // the table lists.
                if (ChestController.IsFreeChest(p_size) && StatController.CalculatedStats[Stat.ChestAbilityFind] >= 9) {
                    abilityDropChance = UIDropChance.Mid;
                }

                SetForChance(abilityDropChance);
                return;

            case ChestDrops.DropType.Artifact:

                SetForChance(chestDropData.ARTIFACT_UI_CHANCE);
                return;


            case ChestDrops.DropType.SpecificBlock:

                // The icon changes only when the chance will be shown. Season 6 uses a fixed
                // egg-bundle sprite; other seasons use the icon of the configured block index.
                if (chestDropData.SPECIFIC_UI_CHANCE != UIDropChance.None) {

                    if(chestDropData.SEASON == 6) {
                        icon.sprite = Resources.Load<Sprite>("Textures/Eggs/EggBundle");
                    } else {
                        icon.sprite = BlockLevelManager.BlockDataDict[(BlockIndex)chestDropData.SPECIFIC_BLOCK_DISPLAY_INDEX].Icon;
                    }

                }

                SetForChance(chestDropData.SPECIFIC_UI_CHANCE);
                return;

            case ChestDrops.DropType.SeasonalItem:

                // The icon comes from the first seasonal gear entry only. Its ppsItemId is used,
                // or the name of its itemEnum when that is empty; if no item matches, the icon
                // keeps its current sprite.
                if (chestDropData.SEASONAL_UI_CHANCE != UIDropChance.None && chestDropData.SEASONAL_GEAR_DATA.Length > 0) {

                    string itemId = chestDropData.SEASONAL_GEAR_DATA[0].ppsItemId;

                    if (string.IsNullOrEmpty(itemId))
                        itemId = chestDropData.SEASONAL_GEAR_DATA[0].itemEnum.ToString();

                    var ppsItem = PPSItemManager.instance.GetPPSItemForId(itemId);

                    if (ppsItem != null)
                        icon.sprite = ppsItem.spriteImage.Load() as Sprite;
                }

                SetForChance(chestDropData.SEASONAL_UI_CHANCE);
                return;

            case ChestDrops.DropType.SeasonalSpecial:

                SetForChance(chestDropData.SEASONAL_SPECIAL_UI_CHANCE);
                return;

            case ChestDrops.DropType.Pickaxe:

                SetForChance(chestDropData.PICKAXE_UI_CHANCE);
                return;

            case ChestDrops.DropType.Runic:

                // Runic drops appear only in the free chest's preview.
                if (ChestController.IsFreeChest(p_size)) {
                    SetForChance( chestDropData.RUNIC_UI_CHANCE );
                } else {
                    DisableView();
                }

                return;
        }
    }

    /// <summary>
    /// While the guarantee line is showing, this row stays hidden; otherwise it updates normally.
    /// </summary>
    public void UpdateMaybeViewBasedOnGuarantee(ChestSize p_size, UIChestDropInfoLine guaranteeLine) {
        if (guaranteeLine.isActiveAndEnabled) {
            DisableView();
            return;
        }
        UpdateView(p_size);
    }

    /// <summary>
    /// Visible only for a positive value; SetActive is called only when the state actually changes.
    /// </summary>
    private void SetForValue(int p_value, string p_predicate = "") {

        if (gameObject.activeSelf != p_value > 0)
            gameObject.SetActive(p_value > 0);

        SetTextComponent(p_value + p_predicate);

    }
    /// <summary>
    /// Hidden when both ends are 0, or when they are equal and negative. For example, (0,0) hides,
    /// (-1,-1) hides with empty text, and (3,3) shows "3-3".
    /// </summary>
    private void SetForRange(int min, int max, string predicate = "") {
        //check for 0
        bool isHidden = (min == 0 && max == 0) || (min == max && max < 0);
        if (!isHidden != gameObject.activeSelf) {
            gameObject.SetActive(!isHidden);
        }

        var result = min + "-" + max;

        if (max < 0 && min < 0) {
            result = string.Empty;
        }

        SetTextComponent(result + predicate);
    }
    /// <summary>
    /// Builds a space-led rich-text label: the localized rarity name in the rarity's RGBA hex
    /// color.
    /// </summary>
    private string GetRichTextPredicate(Rarity r) {
        var hexColor = ColorUtility.ToHtmlStringRGBA(ResourceManager.GetColorForRarity(r));

        var result = " <color=#" + hexColor + ">" + Localizer.GetLocalString(r) + "</color>";

        return result;
    }
    /// <summary>
    /// None hides the row. Any other chance activates it and writes the localized chance word,
    /// colored from ResourceManager, then " %" and the predicate.
    /// </summary>
    private void SetForChance(UIDropChance chance, string predicate = "") {

        if (chance == UIDropChance.None) {
            DisableView();
            return;
        }
        gameObject.SetActive(true);

        string chanceColor = string.Empty;
        switch (chance) {
            case UIDropChance.Low:
                chanceColor = ResourceManager.chanceLow;
                break;

            case UIDropChance.Mid:
                chanceColor = ResourceManager.chanceMid;
                break;

            case UIDropChance.Mid2:
                chanceColor = ResourceManager.chanceMid2;
                break;

            case UIDropChance.High:
                chanceColor = ResourceManager.chanceHigh;
                break;

            case UIDropChance.Highest:
                chanceColor = ResourceManager.chanceHighest;
                break;
        }

        SetTextComponent("<color=" + chanceColor + ">" + Localizer.GetLocalString(chance) + "</color> %" + predicate);

    }
    /// <summary>
    /// The term is cleared before the text is assigned.
    /// </summary>
    private void SetTextComponent( string newText ) {
        textLoc.SetTerm(Localizer.EMPTY_TERM);
        textComponent.text = newText;
    }
}
