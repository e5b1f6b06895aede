using UnityEngine;

public class STRotateInnerWheelScript : MonoBehaviour {

	int speed=50;

	// Update is called once per frame
	void Update () {
	
		// Spins clockwise at 150 degrees per second (3 * 50), independent of frame rate.
		transform.Rotate (new Vector3 (0, 0, -3) * (Time.deltaTime * speed));
	
	}
}
