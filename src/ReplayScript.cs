/*
 * Records the PathFollowing speed of ten horses every frame once StartRecord is called, then
 * replays the race by moving their transforms with those samples. Update handles its flags in a
 * fixed order: snapshot the start positions, append speed samples, restore the snapshot, then
 * advance the replay. EndTrigger clears record and sets storePos and play, so the horses are back
 * at the snapshot before the first replay step. When the samples run out, results are shown and
 * the Derby scene is reloaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReplayScript : MonoBehaviour {


	public GameObject horseJ1;
	public GameObject horseJ2;
	public GameObject horseJ3;
	public GameObject horseJ4;
	public GameObject horseJ5;
	public GameObject horseJ6;
	public GameObject horseJ7;
	public GameObject horseJ8;
	public GameObject horseJ9;
	public GameObject horseJ10;

	public GameObject resultPanel;
	public GameObject replayUI;


	public Transform cam5;

	public GameObject CameraFollower1;
    public GameObject RecordTrigger;
	PathFollowing horse1;
	PathFollowing horse2;
	PathFollowing horse3;
	PathFollowing horse4;
	PathFollowing horse5;
	PathFollowing horse6;
	PathFollowing horse7;
	PathFollowing horse8;
	PathFollowing horse9;
	PathFollowing horse10;

	/// <summary>
	/// Each list holds one entry per recorded frame for its horse. All ten lists grow together, so
	/// speed1.Count serves as the length of every list.
	/// </summary>
	List<float> speed1;
	List<float> speed2;
	List<float> speed3;
	List<float> speed4;
	List<float> speed5;
	List<float> speed6;
	List<float> speed7;
	List<float> speed8;
	List<float> speed9;
	List<float> speed10;

	Vector3 horse1Pos;
	Vector3 horse2Pos;
	Vector3 horse3Pos;
	Vector3 horse4Pos;
	Vector3 horse5Pos;
	Vector3 horse6Pos;
	Vector3 horse7Pos;
	Vector3 horse8Pos;
	Vector3 horse9Pos;
	Vector3 horse10Pos;

	Quaternion horse1Rot;
	Quaternion horse2Rot;
	Quaternion horse3Rot;
	Quaternion horse4Rot;
	Quaternion horse5Rot;
	Quaternion horse6Rot;
	Quaternion horse7Rot;
	Quaternion horse8Rot;
	Quaternion horse9Rot;
	Quaternion horse10Rot;
	/// <summary>
	/// Index of the next sample to replay. It starts at 0 and only grows, since the scene is
	/// reloaded after the replay.
	/// </summary>
	int i;

	public bool record;
	public bool play;
	/// <summary>
	/// Static, so its value survives the scene reload; WaitForResults sets it back to true before
	/// loading.
	/// </summary>
	public static bool boolTimeSlow = true;


	/// <summary>
	/// Ensures WaitForResults is started only once per replay.
	/// </summary>
	bool resultTime = true;

	bool recStartPosRot;
	public bool storePos;

	private bool playClapSound = true;
	public GameObject hor1;
	public GameObject ReplayResult;



	// Use this for initialization
	void Start () {
		horse1 = horseJ1.GetComponent<PathFollowing> ();
		horse2 = horseJ2.GetComponent<PathFollowing> ();
		horse3 = horseJ3.GetComponent<PathFollowing> ();
		horse4 = horseJ4.GetComponent<PathFollowing> ();
		horse5 = horseJ5.GetComponent<PathFollowing> ();
		horse6 = horseJ6.GetComponent<PathFollowing> ();
		horse7 = horseJ7.GetComponent<PathFollowing> ();
		horse8 = horseJ8.GetComponent<PathFollowing> ();
		horse9 = horseJ9.GetComponent<PathFollowing> ();
		horse10 = horseJ10.GetComponent<PathFollowing> ();

		speed1 = new List<float> ();
		speed2 = new List<float> ();
		speed3 = new List<float> ();
		speed4 = new List<float> ();
		speed5 = new List<float> ();
		speed6 = new List<float> ();
		speed7 = new List<float> ();
		speed8 = new List<float> ();
		speed9 = new List<float> ();
		speed10 = new List<float> ();
	}
	
	// Update is called once per frame
	void Update () {
		// StartRecord sets recStartPosRot and record together, so the snapshot is taken in the
		// same Update as the first speed sample.
		if (recStartPosRot == true) {
			StorePositionRotation ();
			recStartPosRot = false;

		}
		if (record == true) {
			Record ();
			record = true;
		}
		if (storePos == true) {
			SetStartPosAndRot();
			storePos = false;
		}
		// play stays true until WaitForResults clears it, so these lookups repeat every replay
		// frame. If HorseSound or AudienceSound is missing, Find returns null and GetComponent
		// throws a NullReferenceException.
		if (play == true) {
            ReplayResult.SetActive(true);
			GameObject.Find ("HorseSound").GetComponent<AudioSource> ().enabled = false;
			GameObject.Find ("AudienceSound").GetComponent<AudioSource>().enabled = false;
			hor1.GetComponent<PathFollowing> ().flag1 = false;
			Replay ();

		}
	}
	void Record()
	{
		speed1.Add (horse1.speed);
		speed2.Add (horse2.speed);
		speed3.Add (horse3.speed);
		speed4.Add (horse4.speed);
		speed5.Add (horse5.speed);
		speed6.Add (horse6.speed);
		speed7.Add (horse7.speed);
		speed8.Add (horse8.speed);
		speed9.Add (horse9.speed);
		speed10.Add (horse10.speed);
	}

	void StorePositionRotation()
	{
		horse1Pos = horseJ1.transform.position;
		horse2Pos = horseJ2.transform.position;
		horse3Pos = horseJ3.transform.position;
		horse4Pos = horseJ4.transform.position;
		horse5Pos = horseJ5.transform.position;
		horse6Pos = horseJ6.transform.position;
		horse7Pos = horseJ7.transform.position;
		horse8Pos = horseJ8.transform.position;
		horse9Pos = horseJ9.transform.position;
		horse10Pos = horseJ10.transform.position;

		horse1Rot = horseJ1.transform.rotation;
		horse2Rot = horseJ2.transform.rotation;
		horse3Rot = horseJ3.transform.rotation;
		horse4Rot = horseJ4.transform.rotation;
		horse5Rot = horseJ5.transform.rotation;
		horse6Rot = horseJ6.transform.rotation;
		horse7Rot = horseJ7.transform.rotation;
		horse8Rot = horseJ8.transform.rotation;
		horse9Rot = horseJ9.transform.rotation;
		horse10Rot = horseJ10.transform.rotation;

	}

	/// <summary>
	/// Each frame uses one sample per horse and moves the horse along its local forward axis by
	/// Time.deltaTime times that speed. While boolTimeSlow is true the time scale is set to 0.1,
	/// which also shrinks deltaTime to a tenth.
	/// </summary>
	void Replay()
	{
		
		if (i < speed1.Count) {
			if (boolTimeSlow){
				Time.timeScale = 0.1f;
			}
			horseJ1.transform.Translate (Vector3.forward * Time.deltaTime * speed1[i]);
			horseJ2.transform.Translate (Vector3.forward * Time.deltaTime * speed2[i]);
			horseJ3.transform.Translate (Vector3.forward * Time.deltaTime * speed3[i]);
			horseJ4.transform.Translate (Vector3.forward * Time.deltaTime * speed4[i]);
			horseJ5.transform.Translate (Vector3.forward * Time.deltaTime * speed5[i]);
			horseJ6.transform.Translate (Vector3.forward * Time.deltaTime * speed6[i]);
			horseJ7.transform.Translate (Vector3.forward * Time.deltaTime * speed7[i]);
			horseJ8.transform.Translate (Vector3.forward * Time.deltaTime * speed8[i]);
			horseJ9.transform.Translate (Vector3.forward * Time.deltaTime * speed9[i]);
			horseJ10.transform.Translate (Vector3.forward * Time.deltaTime * speed10[i]);
			i++;
		} 
		else if (speed1.Count > 0) {
			horseJ1.transform.Translate (Vector3.forward * Time.deltaTime * speed1[speed1.Count -1]);
			horseJ2.transform.Translate (Vector3.forward * Time.deltaTime * speed2[speed2.Count -1]);
			horseJ3.transform.Translate (Vector3.forward * Time.deltaTime * speed3[speed3.Count -1]);
			horseJ4.transform.Translate (Vector3.forward * Time.deltaTime * speed4[speed4.Count -1]);
			horseJ5.transform.Translate (Vector3.forward * Time.deltaTime * speed5[speed5.Count -1]);
			horseJ6.transform.Translate (Vector3.forward * Time.deltaTime * speed6[speed6.Count -1]);
			horseJ7.transform.Translate (Vector3.forward * Time.deltaTime * speed7[speed7.Count -1]);
			horseJ8.transform.Translate (Vector3.forward * Time.deltaTime * speed8[speed8.Count -1]);
			horseJ9.transform.Translate (Vector3.forward * Time.deltaTime * speed9[speed9.Count -1]);
			horseJ10.transform.Translate (Vector3.forward * Time.deltaTime * speed10[speed10.Count -1]);
		}


		
		// With no samples, i = 0 equals Count, so results start on the first replay frame.
		if (i >= speed1.Count && resultTime == true) {
			resultTime = false;
			StartCoroutine (WaitForResults ());
		}
	}


	/// <summary>
	/// Puts every horse back at the position and rotation captured when recording started, so the
	/// replay starts from the same spot as the race.
	/// </summary>
	void SetStartPosAndRot ()
	{
		horseJ1.transform.position = horse1Pos;
		horseJ1.transform.rotation = horse1Rot;

		horseJ2.transform.position = horse2Pos;
		horseJ2.transform.rotation = horse2Rot;

		horseJ3.transform.position = horse3Pos;
		horseJ3.transform.rotation = horse3Rot;

		horseJ4.transform.position = horse4Pos;
		horseJ4.transform.rotation = horse4Rot;

		horseJ5.transform.position = horse5Pos;
		horseJ5.transform.rotation = horse5Rot;

		horseJ6.transform.position = horse6Pos;
		horseJ6.transform.rotation = horse6Rot;

		horseJ7.transform.position = horse7Pos;
		horseJ7.transform.rotation = horse7Rot;

		horseJ8.transform.position = horse8Pos;
		horseJ8.transform.rotation = horse8Rot;

		horseJ9.transform.position = horse9Pos;
		horseJ9.transform.rotation = horse9Rot;

		horseJ10.transform.position = horse10Pos;
		horseJ10.transform.rotation = horse10Rot;

	}

    /// <summary>
    /// WaitForSeconds uses scaled time, so at a scale of 0.1 the 0.5 s wait lasts about 5 real
    /// seconds and the 0.3 s wait about 3. The time scale is restored to 1 before the load so the
    /// reloaded Derby scene runs at normal speed.
    /// </summary>
    IEnumerator WaitForResults ()
	{
		
		yield return new WaitForSeconds (0.5f);

		replayUI.SetActive (false);
		resultPanel.SetActive (true);

		// Triggers the clap through SoundManager at most once per instance.
		if (playClapSound == true) {
			GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playClapSound = true;
			playClapSound = false;
		}
		play = false;
        Globals.m_derbyLastBet = true;
        boolTimeSlow = true;
		yield return new WaitForSeconds (0.3f);
        Time.timeScale = 1.0f;
        Globals.RestartBroadcastReseiver(false);
        SceneManager.LoadScene("Derby");
        

    }

	/// <summary>
	/// Called by RecordingTrigger; the flags take effect in the following Update.
	/// </summary>
	public void StartRecord()
	{
		recStartPosRot = true;
		record = true;
	}
}
