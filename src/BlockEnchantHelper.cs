/*
 * Spawns the enchant effect from Resources when activated and passes it the configured block count
 * under the first stat source.
 */
using UnityEngine;

public class BlockEnchantHelper : MonoBehaviour
{
    public int amountOfBlocksToAdd;

    public void WhenActivated()
    {
        GameObject enchantEffect = Instantiate(Resources.Load("Abilities/EnchantSpell/EnchantEffect")) as GameObject;
        EnchantSpellInit init = enchantEffect.GetComponent<EnchantSpellInit>();
        init.SetData(StatAdderHelper.StatAdderHelperSources.Source1, amountOfBlocksToAdd);
    }
}
