// Stand-in for Video Transition Effects (entropedia.VideoTransitionEffects): a camera transition
// switches from one camera to the other at once (no wipe is drawn) and records the switch.
using UnityEngine;

namespace entropedia.VideoTransitionEffects
{
    public class Transition : MonoBehaviour
    {
        static Transition instance;

        /// <summary>The scene's transition object, or a hidden one made on first use.</summary>
        public static Transition Instance
        {
            get
            {
                if (!instance) instance = FindObjectOfType<Transition>();
                if (!instance) instance = new GameObject("[Transition]").AddComponent<Transition>();
                return instance;
            }
        }

        public Camera LastFrom { get; private set; }
        public Camera LastTo { get; private set; }

        public void CameraTransition(Camera from, Camera to)
        {
            LastFrom = from;
            LastTo = to;
            if (to) to.enabled = true;
            if (from && from != to) from.enabled = false;
        }
    }
}
