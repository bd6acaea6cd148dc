/*
 * Wanders an enemy fish and takes damage from heads that strike it from behind. It spawns at (-3,
 * 0, 3) with a random heading and picks a new heading every 5 to 19 seconds. Past the zone
 * boundary it turns toward a random point near the origin. It loses 5 hp when the hitter's parent
 * is named "player", playing a sound, and 20 hp otherwise. At zero hp it calls Show1UIN(false) and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DorvaVio;

public class fish : MonoBehaviour
{
    int hp = 100;
    public float moveSpeed = 0.1f;
    float timer = 5f;
    public Slider slider;
    float qhv;
    public GameObject fx;
    void Start()
    {
        transform.position = new Vector3(-3, 0, 3);
        transform.localEulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        // Integer Range excludes its maximum, so the timer lands between 5 and 19 seconds.
        timer = Random.Range(5, 20);
    }

    private void Update()
    {
        if(Vector3.Distance(Vector3.zero, transform.position) > GameQuan._radius /20 - 2)
        {
            // Each target coordinate lies between -6 and 5.
            int x = Random.Range(0, 12) - 6;
            int z = Random.Range(0, 12) - 6;

            transform.LookAt(new Vector3(x, 0, z));
        }

        AIMove();
    }

    private void AIMove()
    {
        // The step is per frame, not scaled by deltaTime.
        transform.Translate(transform.forward * moveSpeed, Space.World);

        timer -= Time.deltaTime;
        if(timer < 0)
        {
            timer = Random.Range(5, 20);
            transform.localEulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.name == "head")
        {
                // Uses the same rule as PlayerMove: a closest point below -0.5 on local z means a
                // hit from behind.
                qhv = transform.InverseTransformPoint(other.bounds.ClosestPoint(transform.position)).z;

                    if (qhv < -0.5)
                    {
                        fx.SetActive(true);
                        Invoke("FxHide", 1);
                        if (other.transform.parent.name == "player")
                        {
                            Global.mAudios[3].Play();
                                hp -= 5;
                        }
                        else
                        {
                            hp -= 20;
                        }
                        slider.value = hp;
                        if (hp <= 0)
                        {
                            UIcontral.Show1UIN(false);
                            Destroy(gameObject);
                        }
                    }
            
        }
    }

    void FxHide()
    {
        fx.SetActive(false);
    }


}
