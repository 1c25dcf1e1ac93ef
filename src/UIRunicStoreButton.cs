using UnityEngine;

/// <summary>A button of the runic store; the store screen activates its buttons when it shows.</summary>
public class UIRunicStoreButton : MonoBehaviour
{
    /// <summary>True between the store's Show and Hide.</summary>
    public bool IsActive { get; private set; }

    public virtual void Activate()
    {
        IsActive = true;
    }

    public virtual void Deactivate()
    {
        IsActive = false;
    }
}
