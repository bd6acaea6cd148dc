/*
 * Passes the object to GameQuan.RemoveSphere ten seconds after it is enabled, or on any trigger
 * contact; disabling it cancels the pending timer.
 */
using UnityEngine;

public class SphereObj : MonoBehaviour
{
    public Color clo;

    private void OnEnable()
    {
        Invoke("EnterPool", 10f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void EnterPool()
    {
            if (gameObject.activeSelf)
            {
                GameQuan.RemoveSphere(gameObject);
            }
    }

    void OnTriggerEnter(Collider other)
    {
        EnterPool();
    }

}
