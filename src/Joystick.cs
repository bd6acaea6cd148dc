using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 摇杆: the direction from the stick's centre to the pointer turns content, whose eulerAngles.z is
/// that direction's angle anticlockwise from up (right 270, left 90). While held it calls
/// JoystickMoveHandle every frame, and JoystickEndHandle once on release.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public RectTransform content;
    public Action<RectTransform> JoystickMoveHandle;
    public Action<RectTransform> JoystickEndHandle;

    bool isDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        float x = eventData.position.x - transform.position.x;
        float y = eventData.position.y - transform.position.y;
        content.eulerAngles = new Vector3(0, 0, Mathf.Atan2(-x, y) * Mathf.Rad2Deg);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        if (JoystickEndHandle != null)
        {
            JoystickEndHandle(content);
        }
    }

    void Update()
    {
        if (isDown && JoystickMoveHandle != null)
        {
            JoystickMoveHandle(content);
        }
    }
}
