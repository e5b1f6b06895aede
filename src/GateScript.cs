using UnityEngine;

public class GateScript : MonoBehaviour {

    public GameObject[] smallGates;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void openGate()
    {
        // Rotation continues in steps of 8 degrees per call until the first gate's yaw reaches 90;
        // every gate follows the first one's angle.
        if (smallGates[0].GetComponent<Transform>().eulerAngles.y < 90)
        {
            // Exactly ten gates are required in smallGates.
            for (int i = 0; i < 10; i++)
            {
                smallGates[i].GetComponent<Transform>().Rotate(Vector3.up * 8);
            }
        }
    }
}
