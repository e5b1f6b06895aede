/*
 * Slides three bet panels (single, double, triple) between paired points, choosing each panel's
 * direction from which toggle is on. Update lerps every panel each frame using a fraction computed
 * from the shared static startTime. GetPositions locks the toggles while any panel is between its
 * endpoints and unlocks them once all have arrived. ButtonClick restarts the timing only at those
 * rest moments. BetPannelPositionReset runs after every move and can switch off the selected
 * toggle, which sends the panels back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class TrippleJPLeftPanelScript : MonoBehaviour
{
	#region public variables
	public Transform singleTransfom;
	public Transform doubleTransfom;
	public Transform trippleTransfom;

	/// <summary>
	/// Endpoint pairs: 0/1 single, 2/3 double, 4/5 triple; Start places each panel at the even
	/// index.
	/// </summary>
	public Transform[] interpolationPoints = new Transform[6];

	public Toggle singleToggle;
	public Toggle doubleToggle;
	public Toggle trippleToggle;

	public Text singleText;
	public Text doubleText;
	public Text trippleText;
	#endregion

	#region private variables
	private bool BetPannelPositionResetFlag = true;
	#endregion

	#region static variables
	public static bool gameFlag;
	public static TrippleJPLeftPanelScript leftPanelScript;
	static float speed = 1500.0f;
	static float startTime;
	/// <summary>
	/// Only the single pair's length is measured, and all lerps share one fraction, so pairs of
	/// other lengths move at other speeds but arrive together.
	/// </summary>
	static float singlejourneyLength;

	#endregion
	void Start ()
	{
		singleTransfom.position = interpolationPoints [0].position;
		doubleTransfom.position = interpolationPoints [2].position;
		trippleTransfom.position = interpolationPoints [4].position;

		startTime = Time.time;
		singlejourneyLength = Vector3.Distance (interpolationPoints [0].position, interpolationPoints [1].position);

		leftPanelScript = this;
	}

	void Update ()
	{
		GetPositions ();
		// Example: 0.1 s after startTime with a 300-unit single journey, distCovered is 150 and
		// fracJourney 0.5, so each panel is halfway. Lerp clamps fractions above 1 to the end
		// point.
		float distCovered = (Time.time - startTime) * speed;
		float fracJourney = distCovered / singlejourneyLength;

		// With single on, all three panels move toward their odd points whatever gameFlag is; each
		// move stops within 2 units of its target.
		if (singleToggle.isOn) {
			if (Vector3.Distance (singleTransfom.position, interpolationPoints [1].position) > 2.0f) {
				singleTransfom.position = Vector3.Lerp (interpolationPoints [0].position, interpolationPoints [1].position, fracJourney);
			}

			if (Vector3.Distance (doubleTransfom.position, interpolationPoints [3].position) > 2.0f) {
				doubleTransfom.position = Vector3.Lerp (interpolationPoints [2].position, interpolationPoints [3].position, fracJourney);
			}

			if (Vector3.Distance (trippleTransfom.position, interpolationPoints [5].position) > 2.0f) {
				trippleTransfom.position = Vector3.Lerp (interpolationPoints [4].position, interpolationPoints [5].position, fracJourney);
			}			
		} 


		else if (gameFlag) {
			// Double on: single returns to its even point while double moves out; triple moves
			// only while double is still travelling, since that check is nested.
			if (doubleToggle.isOn) {
				if (Vector3.Distance (singleTransfom.position, interpolationPoints [0].position) > 2.0f) {
					singleTransfom.position = Vector3.Lerp (interpolationPoints [1].position, interpolationPoints [0].position, fracJourney);
				}

				if (Vector3.Distance (doubleTransfom.position, interpolationPoints [3].position) > 2.0f) {
					doubleTransfom.position = Vector3.Lerp (interpolationPoints [2].position, interpolationPoints [3].position, fracJourney);

					if (Vector3.Distance (trippleTransfom.position, interpolationPoints [5].position) > 2.0f) {
						trippleTransfom.position = Vector3.Lerp (interpolationPoints [4].position, interpolationPoints [5].position, fracJourney);
					}	
				}	
			}

			else if (trippleToggle.isOn) {
				// Triple on: single and double return while triple moves out.
				if (Vector3.Distance (singleTransfom.position, interpolationPoints [0].position) > 2.0f) {
					singleTransfom.position = Vector3.Lerp (interpolationPoints [1].position, interpolationPoints [0].position, fracJourney);
				}

				if (Vector3.Distance (doubleTransfom.position, interpolationPoints [2].position) > 2.0f) {
					doubleTransfom.position = Vector3.Lerp (interpolationPoints [3].position, interpolationPoints [2].position, fracJourney);
				}

				if (Vector3.Distance (trippleTransfom.position, interpolationPoints [5].position) > 2.0f) {
					trippleTransfom.position = Vector3.Lerp (interpolationPoints [4].position, interpolationPoints [5].position, fracJourney);
				}

			} else {
				// No toggle on: all three panels return to their even points.
				if (Vector3.Distance (singleTransfom.position, interpolationPoints [0].position) > 2.0f) {
					singleTransfom.position = Vector3.Lerp (interpolationPoints [1].position, interpolationPoints [0].position, fracJourney);
				}

				if (Vector3.Distance (doubleTransfom.position, interpolationPoints [2].position) > 2.0f) {
					doubleTransfom.position = Vector3.Lerp (interpolationPoints [3].position, interpolationPoints [2].position, fracJourney);
				}

				if (Vector3.Distance (trippleTransfom.position, interpolationPoints [4].position) > 2.0f) {
					trippleTransfom.position = Vector3.Lerp (interpolationPoints [5].position, interpolationPoints [4].position, fracJourney);
				}
			}
		}
		BetPannelPositionReset ();
	}


	/// <summary>
	/// A click mid-slide changes nothing; at rest it sets gameFlag, which enables the non-single
	/// branches in Update, and restarts the lerp clock.
	/// </summary>
	public void ButtonClick ()
	{
		if (GetPositions ()) {
			gameFlag = true;
			startTime = Time.time;
		}
	}


	/// <summary>
	/// True only when every panel is within 2 units of one of its endpoints. Called each frame from
	/// Update, so toggles are interactable only while nothing is sliding.
	/// </summary>
	bool GetPositions ()
	{
		if ((Vector3.Distance (singleTransfom.position, interpolationPoints [0].position) < 2.0f) ||
		    (Vector3.Distance (singleTransfom.position, interpolationPoints [1].position) < 2.0f)) {
			if (((Vector3.Distance (doubleTransfom.position, interpolationPoints [2].position) < 2.0f) ||
			    (Vector3.Distance (doubleTransfom.position, interpolationPoints [3].position) < 2.0f))) {

				if ((Vector3.Distance (trippleTransfom.position, interpolationPoints [4].position) < 2.0f) ||
				    (Vector3.Distance (trippleTransfom.position, interpolationPoints [5].position) < 2.0f)) {

					// A missing toggle's NullReferenceException is swallowed so the position
					// result is still returned.
					try {
						singleToggle.interactable = doubleToggle.interactable =
							trippleToggle.interactable = true;
					} catch (NullReferenceException) {
					}
					return true;
				}
			}
		}

		try {
			singleToggle.interactable = doubleToggle.interactable =
				trippleToggle.interactable = false;
		} catch (NullReferenceException) {
		}

		return false;
	}

	void BetPannelPositionReset ()
	{
		// Fires when the flag is set and counter is 5 or less, or when the wheel's exit button is
		// not interactable; it restarts timing and switches off the first toggle found on.
		if ((BetPannelPositionResetFlag && TrippleJPMainScript.counter <= 5) || !TrippleJPWheelRotationScript.wheelRotationScript.m_exitButton.interactable) {
			ButtonClick ();

			if (singleToggle.isOn) {
				singleToggle.isOn = false;
			} else if (doubleToggle.isOn) {
				doubleToggle.isOn = false;
			} else if (trippleToggle.isOn) {
				trippleToggle.isOn = false;
			}
		}
		// Starting by name runs a new coroutine every frame; each sets the flag to true after 2
		// seconds.
		StartCoroutine ("resetBetPannelPositionResetFlag");
	}

	IEnumerator resetBetPannelPositionResetFlag(){

		yield return new WaitForSeconds (2);
		BetPannelPositionResetFlag = true;
	}

	void betPannelTextColor ()
	{
		// The selected panel's label is white, the others black.
		singleText.color = singleToggle.isOn ? Color.white : Color.black;
		doubleText.color = doubleToggle.isOn ? Color.white : Color.black;
		trippleText.color = trippleToggle.isOn ? Color.white : Color.black;
	}

}
