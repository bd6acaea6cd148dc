/*
 * Moves an AI object straight ahead each frame. Init sets its speed from GameData.fishspeed[id] ×
 * 0.1, places it randomly in a 40×10×40 box and gives it a heading in 10-degree steps from 0 to
 * 350. Any collision with something not named "player1" picks a new random heading, both on entry
 * and on every frame the contact lasts.
 */
using UnityEngine;
using DorvaVio;

public class LevelAI : MonoBehaviour
{
    float speed;
    public int number;

    bool ismove;
    public void Init(int id,int index)
    {
        speed = GameData.fishspeed[id] * 0.1f;
        transform.position = new Vector3(Random.Range(-20, 20),
            Random.Range( 0, 10),Random.Range(-20, 20));
        transform.eulerAngles = new Vector3(0,Random.Range(0, 36) * 10,0);
        number = index;
        ismove = true;
    }

    private void Update()
    {
        if (ismove)
        {
            transform.Translate(transform.forward * speed, Space.World);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.name != "player1")
        {
            transform.eulerAngles = new Vector3(0, Random.Range(0, 36) * 10, 0);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (collision.collider.name != "player1")
        {
            transform.eulerAngles = new Vector3(0, Random.Range(0, 36) * 10, 0);
        }
    }
}
