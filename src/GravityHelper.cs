/*
 * Sets the pickaxe gravity in GameData and applies it through UpdateGravity; ResetGravity goes
 * back to 9.8.
 */
using UnityEngine;

public class GravityHelper : MonoBehaviour 
{
    public void SetGravity(float value)
    {
        GameData.CurrentPickaxeGravity = value;
        GameData.UpdateGravity();
    }

    public void ResetGravity()
    {
        GameData.CurrentPickaxeGravity = 9.8f;
        GameData.UpdateGravity();
    }
}
