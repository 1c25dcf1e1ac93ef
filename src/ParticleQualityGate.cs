/*
 * Plays a particle system at start only if the flag for the current graphics quality setting is
 * ticked: 0 checks LowQuality, 1 checks MediumQuality and 2 checks HighQuality.
 */
using UnityEngine;

public class ParticleQualityGate : MonoBehaviour
{
    [SerializeField]
    bool LowQuality = false;

    [SerializeField]
    bool MediumQuality = false;

    [SerializeField]
    bool HighQuality = false;

    [SerializeField]
    ParticleSystem particleSystemTarget;

    void Start()
    {
        // For example, setting 1 with only LowQuality ticked plays nothing.
        if (GameData.gfxQualitySetting == 0 && LowQuality)
        {
            particleSystemTarget.Play();
            return;
        }

        if (GameData.gfxQualitySetting == 1 && MediumQuality)
        {
            particleSystemTarget.Play();
            return;
        }

        if (GameData.gfxQualitySetting == 2 && HighQuality)
        {
            particleSystemTarget.Play();
            return;
        }
    }
}
