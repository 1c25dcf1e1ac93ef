using UnityEngine;

public class GravityHelper : MonoBehaviour 
{
    /// <summary>
    /// The new gravity is applied right away with UpdateGravity.
    /// </summary>
    public void SetGravity(float value)
    {
        GameData.CurrentPickaxeGravity = value;
        GameData.UpdateGravity();
    }

    public void ResetGravity()
    {
        // UpdateGravity isn't called here, so the reset value takes effect only on the next
        // update.
        GameData.CurrentPickaxeGravity = 9.8f;
    }
}
