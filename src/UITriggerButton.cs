using UnityEngine;
using UnityEngine.UI;

/// <summary>A button that code can press: TriggerInvoke runs its click listeners as a tap would.</summary>
public class UITriggerButton : MonoBehaviour
{
    public Button button;

    public void TriggerInvoke()
    {
        if (button != null)
            button.onClick.Invoke();
    }
}
