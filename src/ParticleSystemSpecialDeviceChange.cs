/*
 * Turns on one of two particle objects at start: the special one on low-end graphics devices and
 * the regular one otherwise; neither is switched off here.
 */
using UnityEngine;

public class ParticleSystemSpecialDeviceChange : MonoBehaviour
{
    public GameObject SpecialDeviceParticleSystemEnable;
    public GameObject RegularDeviceParticleSystemEnable;

    // Start is called before the first frame update
    void Start()
    {
        if(PlatformController.IsLowEndGraphicsDevice())
        {
            SpecialDeviceParticleSystemEnable.SetActive(true);
        }
        else
        {
            RegularDeviceParticleSystemEnable.SetActive(true);
        }
    }
}
