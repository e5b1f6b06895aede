/*
 * Keeps the first instance alive across scene loads and destroys any later copy.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {
	public static int instanceCount=0;

	void Awake(){
		if (instanceCount > 0)
		{
			Destroy(gameObject);
		}
        DontDestroyOnLoad(transform.gameObject);
        instanceCount++;
	}
}
