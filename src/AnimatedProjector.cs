/*
 * Cycles the attached Projector's _ShadowTex through frames, showing the first frame at once in
 * Start and then one per 1/fps seconds.
 */
using UnityEngine;

public class AnimatedProjector : MonoBehaviour {
    public float fps = 30.0f;
    public Texture2D[] frames;

    private int frameIndex;
    private Projector projector;

    void Start()
    {
        projector = GetComponent<Projector>();
        NextFrame();
        InvokeRepeating("NextFrame", 1 / fps, 1 / fps);
    }

    void NextFrame()
    {
        projector.material.SetTexture("_ShadowTex", frames[frameIndex]);
        // Wraps the index: with 4 frames, index 3 becomes 0.
        frameIndex = (frameIndex + 1) % frames.Length;
    }
}
