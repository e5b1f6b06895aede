/*
 * Starts replay recording the first time a collider named Horse Jockey 1 through Horse Jockey 10
 * enters this trigger.
 */
using UnityEngine;

public class RecordingTrigger : MonoBehaviour {
	/// <summary>
	/// Cleared after the first start so later horses do not restart recording. It is public, so
	/// outside code can set it true again.
	/// </summary>
	public bool flag = true;
	public ReplayScript ReplayObj;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnTriggerEnter(Collider other)
	{
		string horseJ1 = "Horse Jockey 1";
		string horseJ2 = "Horse Jockey 2";
		string horseJ3 = "Horse Jockey 3";
		string horseJ4 = "Horse Jockey 4";
		string horseJ5 = "Horse Jockey 5";
		string horseJ6 = "Horse Jockey 6";
		string horseJ7 = "Horse Jockey 7";
		string horseJ8 = "Horse Jockey 8";
		string horseJ9 = "Horse Jockey 9";
		string horseJ10 = "Horse Jockey 10";

        if (other.name == horseJ1 || other.name == horseJ2 || other.name == horseJ3 || other.name == horseJ4 || other.name == horseJ5 || other.name == horseJ6 || other.name == horseJ7 || other.name == horseJ8 || other.name == horseJ9 || other.name == horseJ10)
		{
			if (flag == true) {
                
				flag = false;
				ReplayObj.StartRecord ();

			}
		}
	}
}
