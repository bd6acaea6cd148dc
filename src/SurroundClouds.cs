using UnityEngine;

public class SurroundClouds : MonoBehaviour {

    private GameObject theGod;
    // Use this for initialization
    void Start () {
        // Looked up once by name. An object named "God" must exist at Start.
        theGod = GameObject.Find("God");
    }
	
	// Update is called once per frame
	void Update () {
        // Follows God on x and z while keeping its own height.
        transform.position = new Vector3(theGod.transform.position.x, transform.position.y, theGod.transform.position.z);
    }
}
