using UnityEngine;

/// <summary>
/// Holds the fly-by popups: each is shown as one of its children. It registers itself with
/// ResourceManager.
/// </summary>
public class PopupViewController : MonoBehaviour
{
    void Awake()
    {
        ResourceManager.PopupViewController = this;
    }

    /// <summary>True while a popup is shown (one of its children is active).</summary>
    public bool PopupActive()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
                return true;
        }
        return false;
    }
}
