/*
 * Lets a UnityEvent toggle the camera's pickaxe-power fire shake.
 */
using UnityEngine;

public class PickaxePowerCameraShakeHelper : MonoBehaviour
{
    public void SetShake(bool shouldEnable)
    {
        ResourceManager.camAnimation.pickaxePowerFireShake(shouldEnable);
    }

}
