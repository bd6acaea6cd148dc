/*
 * Moves a player object with a shared joystick. On its first call, OpenMove hooks up the joystick
 * callbacks and caches the Rigidbody. On every call it resets this object, parents obj under it
 * and shows it. CloseMove destroys child index 1 and resets this object and the Global camera
 * before hiding it. CloseMove2 does the same resets but keeps the child and leaves the object
 * active.
 */
using UnityEngine;
using DorvaVio;

public class PlayerMove1 : MonoBehaviour
{
    private Quaternion Rotation;
    private float x;
    private float y;
    private System.Action<RectTransform> JoystickHandle;
    private System.Action<RectTransform> JoystickEndHandle;
    private float angle;
    public float moveSpeed;
    private Rigidbody rig;

    public void OpenMove(GameObject obj)
    {
        if(JoystickHandle == null)
        {
            JoystickHandle = (s) => { JoystickHandleC(s); };
            JoystickEndHandle = (s) => { JoystickEndHandleC(s); };
            UIcontral.mJoystick1.JoystickMoveHandle = JoystickHandle;
            UIcontral.mJoystick1.JoystickEndHandle = JoystickEndHandle;

            rig = transform.GetComponent<Rigidbody>();
        }

        transform.position = Vector3.zero;
        transform.eulerAngles = Vector3.zero;

        obj.transform.SetParent(transform);

        gameObject.SetActive(true);

        UIcontral.mJoystick1.enabled = true;
    }

    public void CloseMove()
    {
        Destroy(transform.GetChild(1).gameObject);

        transform.position = Vector3.zero;
        transform.eulerAngles = Vector3.zero;
        Global.mCam.position = new Vector3(0, 0, -10f);
        Global.mCam.eulerAngles = Vector3.zero;

        gameObject.SetActive(false);

    }

    public void CloseMove2()
    {
        transform.position = Vector3.zero;
        transform.eulerAngles = Vector3.zero;
        Global.mCam.position = new Vector3(0, 0, -10f);
        Global.mCam.eulerAngles = Vector3.zero;

        UIcontral.mJoystick1.enabled = true;

    }

    void JoystickHandleC(RectTransform content)
    {
        if (!Global.mAudios[2].isPlaying)
        {
            Global.mAudios[2].Play();
        }
        rig.isKinematic = false;
        angle = content.eulerAngles.z;

        // Turns the joystick's z angle, which Unity reports as 0 to 360, into a yaw offset: 90
        // becomes -90, and 0 becomes 360, which is the same heading.
        if (angle > 0)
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

        // Starts from the camera's yaw and pitch without its roll, turns by the joystick angle,
        // then sets roll back to zero.
        transform.rotation = Quaternion.Euler(y, x, 0);
        transform.Rotate(Vector3.up, angle);
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
        // Moves moveSpeed world units on each callback, with no scaling by frame time.
        transform.Translate(transform.forward * moveSpeed, Space.World);
    }

    void JoystickEndHandleC(RectTransform s)
    {
        if (Global.mAudios[2].isPlaying)
        {
            Global.mAudios[2].Stop();
        }
        rig.isKinematic = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        // The colliding object must carry LevelAI: its number is shown through UIcontral before
        // the object is destroyed.
        if(collision.collider.tag == "enemy")
        {
            Global.mAudios[3].Play();
            UIcontral.ShowUIN(collision.collider.transform.GetComponent<LevelAI>().number);
            Destroy(collision.collider.gameObject);
        }
    }

}
