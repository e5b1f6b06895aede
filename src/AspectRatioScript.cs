/*
 * Scales and shifts the dice table to follow the screen's aspect ratio. Start reads the
 * CanvasScaler reference ratio and applies it once. Update reapplies it whenever width/height
 * differs from the last applied ratio by more than 0.01.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Below is script written to resize screen resolution of Menu and main scene accordingly
/// </summary>
public class AspectRatioScript : MonoBehaviour {
	public Transform diceTable;
	private Vector2 refResolution;

	private float currentResolution = 0;
	private float refrenceResolution;
	private float currentRes;
	private float refrenceRes;

	void Start () {

		refResolution = this.GetComponent<CanvasScaler>().referenceResolution;
		refrenceRes = refrenceResolution = (refResolution.x / refResolution.y);

		ChangeResolution ();
	}

	void Update () {
		if (Mathf.Abs(currentResolution - ((float)(Screen.width) / (float)(Screen.height))) > 0.01f)
		{
			ChangeResolution();
		}
	}

	void ChangeResolution(){
		currentResolution = (float)(Screen.width) / (float)(Screen.height);
		currentRes = currentResolution;

		// The shift is proportional to the change in ratio since the previous call. refrenceRes is
		// then set to the current ratio, so the next call moves the table only by the new
		// difference.
		float factor = (refrenceRes - currentRes) * 3.94f;

		// X scale equals the current/reference ratio times the existing Y scale, so a wider screen
		// stretches the table horizontally.
		diceTable.localScale = new Vector3 ((currentResolution/refrenceResolution) * diceTable.localScale.y, diceTable.localScale.y, 1f);
		diceTable.position = new Vector3 (diceTable.position.x + factor,diceTable.position.y,diceTable.position.z);

		refrenceRes = currentRes;
	}
}
