using UnityEngine;

/// <summary>The chest-discover panel, as far as the SonoChron pickaxe uses it: shown with its reload effect.</summary>
public class UIChestDiscover : MonoBehaviour
{
    public static UIChestDiscover Instance;

    public GameObject reloadEffect;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>Shows the panel.</summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
