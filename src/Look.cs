using UnityEngine;

public class Look : MonoBehaviour {
    public Transform transf;
	
	// Update is called once per frame
	void Update () {
        // Faces the target on every frame.
        transform.LookAt(transf);
	}
}
