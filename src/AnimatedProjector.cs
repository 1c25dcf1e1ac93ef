/*
 * Swaps a projector's material texture through the frames array at a fixed rate, wrapping from the
 * last frame back to the first.
 */
using UnityEngine;

public class AnimatedProjector : MonoBehaviour
{
    public Texture2D[] frames;
    public float fps = 30.0f;
    private int frameIndex;
    private Projector projector;
    // Use this for initialization
    void Start()
    {
        projector = GetComponent<Projector>();
        NextFrame();
        // The delay and repeat interval are both 1/fps seconds, so 30 fps gives about 0.033 s per
        // frame.
        InvokeRepeating("NextFrame", 1 / fps, 1 / fps);
    }

    void NextFrame()
    {
        if (projector != null)
        {
            projector.material.SetTexture("_MainTex", frames[frameIndex]);
            frameIndex = (frameIndex + 1) % frames.Length;
        }
    }
}
