/*
 * Scrolls the renderer's main texture offset diagonally over time, in the positive direction when
 * isfanxxaing is true and in the negative direction otherwise.
 */
using UnityEngine;

public class ScrollUV_Caustics : MonoBehaviour {

    private float scrollSpeed_X = 0.5f;
    private float scrollSpeed_Y = 0.5f;
    public bool isfanxxaing = true;

    Renderer renmat;
    // Use this for initialization
    void Start () {
        renmat = GetComponent<Renderer>();


    }
	
	// Update is called once per frame
	void Update () {
        // The offset grows with Time.time: after 10 s it is 10 * 0.5 * 0.01 = 0.05 on each axis.
        float offset_X = Time.time * scrollSpeed_X * 0.01f;
        float offset_Y = Time.time * scrollSpeed_Y * 0.01f;

        if (isfanxxaing)
        {
            renmat.material.mainTextureOffset = new Vector2(offset_X, offset_Y);
        }
        else
        {
            renmat.material.mainTextureOffset = new Vector2(-offset_X, -offset_Y);
        }
    }
}
