/*
 * Runs a shrinking zone and pickup spawner. OnEnable resets the static _radius to 1000 and starts
 * a countdown. When the countdown ends, move runs once a second, lowering _radius by dis and
 * rescaling Global.mQuan. It pauses whenever the radius reaches a multiple of 200 and stops for
 * good at 100. Every 2 seconds a pooled sphere spawns as either a health or a speed pickup. Other
 * scripts read _radius and treat radius/20 - 2 as the zone boundary.
 */
using System.Collections.Generic;
using UnityEngine;
using DorvaVio;

public class GameQuan : MonoBehaviour
{
    public static int _radius = 1000;

   static List<GameObject> pool = new List<GameObject>();

    public float timeValue = 10f;
    public int dis = 2;

    bool Ismove;
    float timer;
    float createtimer = 2;
    private void OnEnable()
    {
        // Matches the scale move computes for radius 1000, which is 1000 × 0.1 = 100.
        Global.mQuan.transform.localScale = Vector3.one * 100;
        _radius = 1000;
        timer = timeValue;
        Ismove = true;
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    void Update()
    {
        if (Ismove)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                Ismove = false;
                timer = timeValue;
                // InvokeRepeating calls move at once and then every second. Ismove stays false
                // until move pauses or finishes.
                InvokeRepeating("move", 0, 1);
            }
        }
        createtimer -= Time.deltaTime;
        if(createtimer <= 0)
        {
            createtimer = 2;
            GameObject fsphere = CreatSphere();
            // The integer Range excludes its maximum, so the result is 0 or 1 at even odds.
            int isHp = Random.Range(0, 2);
            if(isHp == 0)
            {
                // PlayerMove recognizes pickups by these exact names.
                fsphere.name = "Sphere_hp";
                fsphere.transform.GetChild(0).gameObject.SetActive(true);
                fsphere.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                fsphere.name = "Sphere_v";
                fsphere.transform.GetChild(0).gameObject.SetActive(false);
                fsphere.transform.GetChild(1).gameObject.SetActive(true);
            }
            fsphere.transform.position = new Vector3(GetPointValue(), 0, GetPointValue());
            fsphere.SetActive(true);
        }
    }
    static int GetPointValue()
    {
        // For radius 1000, xz is 48 and Range(0, 98) gives 0 to 97, so positions run from -48 to
        // 49. That matches the boundary of 1000/20 - 2 = 48.
        int xz = _radius / 20 - 2;
        return Random.Range(0, _radius/10 - 2) - xz;
    }

    void move()
    {
        _radius -= dis;
        UIcontral.Show1UIR();
        Global.mQuan.transform.localScale = new Vector3(_radius, _radius, 1000) * 0.1f;
        // Clamping at 100 and disabling the component ends the shrinking; OnDisable cancels the
        // repeat.
        if (_radius <= 100)
        {
            _radius = 100;
            CancelInvoke();
            transform.GetComponent<GameQuan>().enabled = false;
        }

        // With dis 2 this pauses after 100 steps, at 800, 600, 400 and 200, and then restarts the
        // timeValue countdown.
        if(_radius % 200 < 0.01f)
        {
            CancelInvoke();
            Ismove = true;
        }
        
    }

    GameObject CreatSphere()
    {
        GameObject obj ;
        // The pool grows by one only when it is empty. RemoveSphere returns objects to it.
        if (pool.Count == 0)
        {
            obj = Instantiate(UIcontral.pfb_sphere);
            obj.SetActive(false);
            obj.AddComponent<SphereObj>();
            obj.transform.SetParent(Global.mSProot);
            pool.Add(obj);
        }
        obj = pool[0];
        pool.RemoveAt(0);
        return obj;
    }

    public static void RemoveSphere(GameObject obj)
    {
        obj.SetActive(false);
        pool.Add(obj);
    }

    public static void RemoveALL()
    {
        pool.Clear();
    }
}
