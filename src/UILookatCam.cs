/*
 * Each LateUpdate, after other updates have moved the camera, turns this object to share the main
 * camera's facing and up directions.
 */
using UnityEngine;

public class UILookatCam : MonoBehaviour
{
    Camera refCamera;

    bool isFace;

    Transform mRoot;
    private void Awake()
    {
        refCamera = Camera.main;
        mRoot = transform;
    }
    private void LateUpdate()
    {
        Vector3 targetPos = mRoot.position + refCamera.transform.rotation * (isFace ? Vector3.back : Vector3.forward);
        Vector3 targetOrientation = refCamera.transform.rotation * Vector3.up;
        mRoot.LookAt(targetPos, targetOrientation);
    }
}
