/*
 * Fills one row of an ability stat panel with a localized stat name and a rich-text value that
 * carries a unit suffix, an optional boost tint and a green upgrade delta. The row background is
 * green or gray depending on whether an upgrade raises the value. SetupView drives the row,
 * calling SetColor and, for a zero stat that cannot be upgraded, HideView to blank it.
 * SetAsCooldown is a separate path that shows only a cooldown label and value.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AbilityStatLine : MonoBehaviour
{
	public TextMeshProUGUI abilityStatNameText;

	public TextMeshProUGUI abilityStatValueText;

	public Localize abilityStatNameTextLoc;

	public Image backgroundImage;

	public void SetupView(AbilityStatType stat, float current, float next, bool canUpgrade, bool isPercent = false, bool isBoosted = false)
	{
		// Both values are rounded before the delta is taken, so current 4.6 and next 5.4 both
		// become 5, giving no "+" and a gray background.
		var cur = Mathf.RoundToInt(current);
		var nxt = Mathf.RoundToInt(next);

		string str = cur.ToString();
		bool isSeconds =
			stat == AbilityStatType.Duration ||
			stat == AbilityStatType.ReloadCoolDownSeconds;

		// The raw float is tested because the rounded integer means nothing for infinity.
		if (current == float.PositiveInfinity)
		{
			str = "Infinity";
		}

		abilityStatNameTextLoc.SetTerm(Localizer.GetTermKey(stat));

		if (isBoosted)
			abilityStatNameText.color = UIAbilityUpgradeLine.BOOST_COLOR;

		string val = "";

        if (isBoosted)
		    val += "<color=#8DC1FFFF>";

		// Duration 3.2, not a percent, gives "3s".
		val += str + (isSeconds ? "s" : "") + (isPercent ? "%" : "");

        if (isBoosted)
            val += "</color>";

        var diff = nxt - cur;
        if (diff > 0 && canUpgrade)
		{
			// The delta repeats "%" but not "s", so percent 10 to 15 reads "10% +5%".
			val += " <color=#00FF00FF>+" + diff.ToString() + (isPercent ? "%" : "") + "</color>";
		}

		abilityStatValueText.text = val;
		SetColor(canUpgrade && diff > 0);

		// This runs last, so it overrides the text and background set above.
		if (current == 0 && !canUpgrade)
		{
			HideView();
		}
	}

	public void HideView()
	{
		abilityStatNameText.text = "";
		abilityStatValueText.text = "";
		backgroundImage.color = Color.clear;
	}

	public void SetAsCooldown(int baseCooldown, bool isBoosted)
	{
		abilityStatNameTextLoc.SetTerm("STAT/COOLDOWN");
		abilityStatValueText.text = baseCooldown + "s";

		if (isBoosted)
		{
			abilityStatNameText.color = UIAbilityUpgradeLine.BOOST_COLOR;
			abilityStatValueText.color = UIAbilityUpgradeLine.BOOST_COLOR;
		}
	}

	public void SetColor(bool canUpgrade)
	{
		backgroundImage.color = canUpgrade
			? new Color(0f, 0.5f, 0f)
			: Color.gray;
	}
}
