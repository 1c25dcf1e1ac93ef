using UnityEngine;

/// <summary>
/// A tab of a menu window. SetActiveState switches it on and off: on its first activation
/// FirstActivate runs before Activate, and Deactivate runs when it is switched off.
/// </summary>
public class UISubcanvas : MonoBehaviour
{
    bool activatedOnce;
    bool isActive;

    /// <summary>True while the tab is switched on.</summary>
    protected bool isActivated
    {
        get { return isActive; }
    }

    protected virtual void Awake()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    public void SetActiveState(bool active)
    {
        if (active)
        {
            gameObject.SetActive(true);
            if (!activatedOnce)
            {
                activatedOnce = true;
                FirstActivate();
            }
            isActive = true;
            Activate();
        }
        else
        {
            if (isActive)
                Deactivate();
            isActive = false;
            gameObject.SetActive(false);
        }
    }

    protected virtual void FirstActivate()
    {
    }

    protected virtual void Activate()
    {
    }

    protected virtual void Deactivate()
    {
    }
}
