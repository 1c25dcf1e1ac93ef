// Stand-in for EZ Camera Shake (EZCameraShake): CameraShaker.Instance records every shake it is
// asked for; no camera is moved.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        public float Magnitude;
        public float Roughness;
        public float FadeInDuration;
        public float FadeOutDuration;
        public Vector3 PositionInfluence;
        public Vector3 RotationInfluence;
    }

    public class CameraShaker : MonoBehaviour
    {
        static CameraShaker instance;

        /// <summary>The scene's shaker, or a hidden one made on first use.</summary>
        public static CameraShaker Instance
        {
            get
            {
                if (!instance) instance = FindObjectOfType<CameraShaker>();
                if (!instance) instance = new GameObject("[CameraShaker]").AddComponent<CameraShaker>();
                return instance;
            }
        }

        /// <summary>Every shake started on this shaker, oldest first.</summary>
        public readonly List<CameraShakeInstance> Shakes = new List<CameraShakeInstance>();

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime, Vector3 posInfluence, Vector3 rotInfluence)
        {
            var shake = new CameraShakeInstance
            {
                Magnitude = magnitude,
                Roughness = roughness,
                FadeInDuration = fadeInTime,
                FadeOutDuration = fadeOutTime,
                PositionInfluence = posInfluence,
                RotationInfluence = rotInfluence,
            };
            Shakes.Add(shake);
            return shake;
        }
    }
}
