/*
 * A screen whose HideDestroy lets UI events remove it through the base RemoveSelf.
 */
using UnityEngine;

public class UIScreenStub : UIScreenManager.UIScreen
{
    public void HideDestroy()
    {
        RemoveSelf();
    }
}
