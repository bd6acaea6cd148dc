/*
 * Controls the player from joystick callbacks. Open must run before Update, because its first call
 * caches the slider, rigidbody and effect objects. While the stick is held, the player faces the
 * camera's yaw plus the stick angle and steps forward. Update handles the speed-boost timer, zone
 * damage and death. Triggers handle head hits from behind and the two pickup types.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DorvaVio;
public class PlayerMove : MonoBehaviour
{
    float moveSpeed = 0.15f;

    Quaternion Rotation;
    float x, y;

    Action<RectTransform> JoystickHandle;
    Action<RectTransform> JoystickEndHandle;
    float angle;

    float qhv;
    int hp = 100;

    float duquantime = 0.2f;
    bool istrri = true;

    Slider slider;
    Rigidbody rig;

    float speedtime;

    GameObject fx1;
    GameObject fx2;
    GameObject fx3;

    bool isMove;

    public void Open()
    {
        // Handlers and component lookups are set only on the first Open. Later calls just reset
        // hp, movement and the boost.
        if (JoystickHandle == null)
        {
            JoystickHandle = JoystickHandleC;
            JoystickEndHandle = JoystickEndHandleC;
            UIcontral.mJoystick2.JoystickMoveHandle = JoystickHandle;
            UIcontral.mJoystick2.JoystickEndHandle = JoystickEndHandle;
            slider = transform.Find("Canvas/HPgroup").GetComponent<Slider>();
            rig = transform.GetComponent<Rigidbody>();

            fx1 = transform.Find("Healing aura").gameObject;
            fx2 = transform.Find("Gold aura").gameObject;
            fx3 = transform.Find("Blood aura").gameObject;
        }
        isMove = true;
        UIcontral.mJoystick2.enabled = true;
        hp = 100;
        slider.value = 100;
        speedtime = 0;
    }

    public void Close()
    {
        isMove = false;
        transform.position = Vector3.zero;
        transform.eulerAngles = Vector3.zero;
        fx1.SetActive(false);
        fx2.SetActive(false);
        fx3.SetActive(false);
        UIcontral.mJoystick2.enabled = false;
    }


    void JoystickHandleC(RectTransform content)
    {
        if (isMove)
        {
            if (!Global.mAudios[2].isPlaying)
            {
                Global.mAudios[2].Play();
            }

            // The rigidbody is physics-driven only while the stick is held. JoystickEndHandleC
            // makes it kinematic again.
            rig.isKinematic = false;
            angle = content.eulerAngles.z;

            // eulerAngles.z lies in [0, 360). For example, z 90 becomes -90, and z 0 becomes 360.
            if (angle > 0f)
            {
                angle = -angle;
            }
            else
            {
                angle = 360 - angle;
            }

            Rotation = Global.mCam.transform.rotation;
            x = Rotation.eulerAngles.y;
            y = Rotation.eulerAngles.x;
            // Resetting the rotation first makes the yaw absolute instead of adding to the last
            // frame's turn.
            transform.rotation = Quaternion.Euler(0, 0, 0);
            transform.Rotate(Vector3.up, x + angle);
            transform.Translate(transform.forward * moveSpeed, Space.World);
        }
    }

    private void Update()
    {
        // When the boost expires, the speed returns to the base 0.15 and the gold effect is
        // hidden.
        if(speedtime <= 0)
        {
            speedtime = 0;
            fx2.SetActive(false);
            moveSpeed = 0.15f;
        }
        else
        {
            fx2.SetActive(true);
            speedtime -= Time.deltaTime;
        }
        // This uses the same boundary as GameQuan, 48 units at radius 1000. Outside it the player
        // loses 1 hp every 0.2 s, which is 5 hp per second.
        if (Vector3.Distance(Vector3.zero, transform.position) > GameQuan._radius / 20 - 2)
        {
            fx3.SetActive(true);
            duquantime -= Time.deltaTime;
            if(duquantime <= 0)
            {
                duquantime = 0.2f;
                --hp;
                slider.value = hp;
            }
        }else if (istrri)
        {
            fx3.SetActive(false);
        }

        if (hp <= 0)
        {
            // Passes true here; fish passes false when it dies.
            UIcontral.Show1UIN(true);
        }
    }

    void JoystickEndHandleC(RectTransform s)
    {
        if (Global.mAudios[2].isPlaying)
        {
            Global.mAudios[2].Stop();
        }

        rig.isKinematic = true;
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "head")
        {
            // A local z below -0.5 for the closest point on the head's bounds means the contact
            // lies behind the player.
            qhv = transform.InverseTransformPoint(other.bounds.ClosestPoint(transform.position)).z;
            if (qhv < -0.5)
            {
                fx3.SetActive(true);
                istrri = false;
                Invoke("FxHide3", 1);
                hp -= 15;
                slider.value = hp;
            }
        }
        else
        {
            if (other.name == "Sphere_hp")
            {
                fx1.SetActive(true);
                Invoke("FxHide1", 1.5f);
                other.gameObject.SetActive(false);
                // A heal is capped at 100.
                hp += 10;
                if (hp > 100)
                {
                    hp = 100;
                }
                slider.value = hp;
            }
            else if (other.name == "Sphere_v")
            {
                // Each speed pickup adds 10 seconds and stacks with any remaining boost.
                speedtime += 10;
                other.gameObject.SetActive(false);
                moveSpeed = 0.2f;

            }
        }
    }

    void FxHide1()
    {
        fx1.SetActive(false);
    }

    void FxHide3()
    {
        istrri = true;
        fx3.SetActive(false);
    }
}
