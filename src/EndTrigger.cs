/*
 * Records, in arrival order, the first ten non-camera colliders to enter this finish trigger into
 * the position manager's name list, and switches from cam6 to finalCam half a second after any
 * entry. Once ten are recorded, Update copies the top three names and jersey images into the
 * result manager and calls Top3Positions. A coroutine then swaps to the replay UI and tells
 * ReplayScript to stop recording, restore start positions and play. Finally it resets the count
 * and deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndTrigger : MonoBehaviour {



	public GameObject resultManager;
	ResultManager resManScript;


	public GameObject positionManager;
	PositionManagerScript posMan;


	public GameObject replayManager;
	ReplayScript replayScript;

	public GameObject replayUi;
	public GameObject posUi;




	/// <summary>
	/// Number of finishers recorded so far, and the next index into horseNamesPos; it stops growing
	/// at 10.
	/// </summary>
	int i = 0;
	public GameObject cam6;
	public GameObject finalCam;


	// Use this for initialization
	void Start () {

		resManScript = resultManager.GetComponent<ResultManager> ();
		posMan = positionManager.GetComponent<PositionManagerScript> ();
		replayScript = replayManager.GetComponent<ReplayScript> ();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name != "CameraFollowObject")
		{ if (i < 10) { 
				string tr1 = other.gameObject.name;
				posMan.horseNamesPos [i] = tr1;
				i++;

			}
		}
		StartCoroutine (ChangeCamera());
	}

	IEnumerator ChangeCamera()
	{
		yield return new WaitForSeconds (0.5f);
		finalCam.SetActive (true);
		cam6.SetActive (false);
	}
	void Update()
	{
		if (i == 10) {
			for (int ji=0 ;ji<3;ji++)
			{
				resManScript.winningPositions[ji] = posMan.horseNamesPos[ji];

				resManScript.topJersies[ji] = posMan.jerseyImages[ji];
			}
			resManScript.Top3Positions ();
			StartCoroutine (WaitForReplay ());
		}
	}


	IEnumerator WaitForReplay()
	{
		yield return new WaitForEndOfFrame ();
		posUi.SetActive (false);
		replayUi.SetActive (true);
		replayScript.record = false;
		replayScript.storePos = true;

		replayScript.play = true;

		i = 0;
		gameObject.SetActive (false);

	}

}
