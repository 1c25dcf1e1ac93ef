using UnityEngine;

/// <summary>A line of the ability upgrade panel; BOOST_COLOR marks what artifacts boost (#8DC1FF).</summary>
public class UIAbilityUpgradeLine : MonoBehaviour
{
    public static Color BOOST_COLOR = new Color(0x8D / 255f, 0xC1 / 255f, 1f, 1f);
}
