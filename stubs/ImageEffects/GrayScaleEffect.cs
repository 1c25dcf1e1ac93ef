// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): the
// grayscale camera effect holds its enabled state and the values the game fades; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class GrayScaleEffect : MonoBehaviour
    {
        public float rampOffset;
        public float effectAmount;
    }
}
