/*
 * Each time it is enabled, the object is placed at x = -16 and slides toward x = 16 at 0.5 units
 * per frame. It then deactivates itself, so enabling it again replays the pass.
 */
using UnityEngine;

public class fish1 : MonoBehaviour
{
   int state;//0空闲 1移动
   
    private void OnEnable()
    {
        transform.position = new Vector3(-16, -1, -3);

        state = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (state == 1)
            {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(16, -1, -3), 0.5f);
                if (Mathf.Abs(transform.position.x - 16) <= 0.001f)
                {
                    state = 0;
                    gameObject.SetActive(false);
                }
            }
    }
}
