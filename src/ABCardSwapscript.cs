/*
 * Deals a round's cards as one flight each. swapCard moves face down from the deck to the house,
 * andar or bahar slot, then turns to show its face, which is copied onto the slot image before
 * swapCard snaps back. Play rebuilds the shared static index list from the round result and sets
 * playFlag, and Update then calls CardSwapping every frame for the card at counter. After the last
 * card, ReloadScene shows the winner, rebuilds the chip panel and resets the bet total and
 * counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ABCardSwapscript : MonoBehaviour
{

	public Sprite blankCard;


	public Image wincard;
	public Image andarCard;
	public Image baharCard;
	public Transform FixCard;
	public Transform swapCard;
	public Transform winCardTemp;



	public Transform andarCardtemp;


	public Transform baharCardTemp;

	public float speed;


	float startTime;
	float journeyLength;

	int counter;

	bool playFlag;

	/// <summary>
	/// Counts the frames of the reveal turn at the slot; 15 frames of 6 degrees each give a
	/// 90-degree turn.
	/// </summary>
	int angle;

	public Sprite[] cards;

	bool soundflag = true;

	public static ABCardSwapscript m_abcardSwapScript;

	public Sprite backCard;

	public static bool flag = false;


	public Button spin;
	public Button clear;
	public Toggle delete;
	public Button doubleBet;


	public Button undo;
	public Button history;
	public Button info;

	public AudioClip swapSound;
	private AudioSource swapAudio;
	public static int winningAmount;
	/// <summary>
	/// Sprite indices in deal order: entry 0 is the house card, then even positions go to andar and
	/// odd ones to bahar.
	/// </summary>
	public static List<int> cardsIndices = new List<int>();
	public string path;
	
	void Start()
	{
		m_abcardSwapScript = this;
		cards = Resources.LoadAll<Sprite>("AndarBahar" + path + "/spritesheet");
		counter = 0;
		if (!Globals.isMobile)
		{
			speed = 1500f;
		}
		else
		{
			speed = 3000f;
		}
		swapAudio = GetComponents<AudioSource>()[1];
		doubleBet.interactable = false;
		startTime = Time.time;
		// Computed once here and used as the length of every flight, whatever the slot's real
		// distance.
		journeyLength = Vector3.Distance(FixCard.position, winCardTemp.position);
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if (playFlag && (counter < cardsIndices.Count))
		{
			if (counter != 0)
			{
				ABMainScript.mainScriptObj.CheckWin(false);
				if (counter % 2 == 0) CardSwapping(FixCard, andarCardtemp, andarCard); else CardSwapping(FixCard, baharCardTemp, baharCard);
			}
			else
				CardSwapping(FixCard, winCardTemp, wincard);
		}
	}
	
	public void CardSwapping(Transform start, Transform end, Image cardSelect)
	{
		float distCover = (Time.time - startTime) * speed;
		// Elapsed seconds times speed over journeyLength, clamped by Lerp, so every flight lasts
		// journeyLength divided by speed; a 3000-unit distance at speed 1500 takes two seconds.
		float fracJourney = distCover / journeyLength;
		
		if (Vector3.Distance(swapCard.position, end.position) < 0.5f)
		{
			
			swapCard.GetComponent<Image>().sprite = cards[cardsIndices[counter]];
			soundflag = true;
			// Within 0.5 of the slot: shows the face and rotates 6 degrees about the up axis each
			// frame for 15 frames before landing.
			if (angle < 15)
			{
				swapCard.Rotate(Vector3.up * 6);
				angle++;
			}
			else
			{
				// House card: Wait resumes after 0.01 seconds with counter advanced.
				if (counter == 0)
				{
					cardSelect.sprite = cards[cardsIndices[counter]];
					playFlag = false;
					StartCoroutine(Wait(0.01f));
				}
				else
				{
					cardSelect.sprite = cards[cardsIndices[counter]];
					// Last card: the list is emptied at once, so Update's counter check fails and
					// dealing stops before ReloadScene's wait ends.
					if (counter == cardsIndices.Count - 1)
					{
						cardsIndices.Clear();
						print("-----------Reload");
						StartCoroutine(ReloadScene(1.0f));
					}
					
					startTime = Time.time;
					
					counter++;
					angle = 0;
				}
				// Returns swapCard to the deck for the next card.
				CopyTransform(swapCard, start);
			}
		}
		
		else
		{
			// Flight: blends size, anchors, position and rotation from the deck to the slot while
			// showing the card back. swapSound plays once per flight because soundflag is set
			// again only on arrival.
			swapCard.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(start.GetComponent<RectTransform>().sizeDelta, end.GetComponent<RectTransform>().sizeDelta, fracJourney);
			swapCard.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(start.GetComponent<RectTransform>().anchoredPosition, end.GetComponent<RectTransform>().anchoredPosition, fracJourney);
			swapCard.GetComponent<RectTransform>().anchorMax = Vector2.Lerp(start.GetComponent<RectTransform>().anchorMax, end.GetComponent<RectTransform>().anchorMax, fracJourney);
			swapCard.GetComponent<RectTransform>().anchorMin = Vector2.Lerp(start.GetComponent<RectTransform>().anchorMin, end.GetComponent<RectTransform>().anchorMin, fracJourney);
			if (soundflag)
			{
				swapAudio.PlayOneShot(swapSound);
				soundflag = false;
			}
			swapCard.GetComponent<Image>().sprite = backCard;
			swapCard.position = Vector3.Lerp(start.position, end.position, fracJourney);
			swapCard.rotation = Quaternion.Lerp(start.rotation, end.rotation, fracJourney);
		}
	}
	
	IEnumerator Wait(float WaitTime)
	{
		yield return new WaitForSeconds(WaitTime);
		playFlag = true;
		startTime = Time.time;
		counter++;
		angle = 0;
	}
	
	IEnumerator ReloadScene(float waitTime)
	{
		playFlag = false;
		yield return new WaitForSeconds(waitTime);
		ABMainScript.mainScriptObj.ShowWinner();
		StartCoroutine(ABChipScript.thisObj.updatePanel(true));

		cardsIndices.Clear();
		Globals.TotalBet = 0;
		counter = 0;
	}
	
	public void CopyTransform(Transform destination, Transform source)
	{
		destination.position = source.position;
		destination.rotation = source.rotation;
		destination.GetComponent<RectTransform>().sizeDelta = source.GetComponent<RectTransform>().sizeDelta;
		destination.GetComponent<RectTransform>().anchoredPosition = source.GetComponent<RectTransform>().anchoredPosition;
		destination.GetComponent<RectTransform>().anchorMax = source.GetComponent<RectTransform>().anchorMax;
		destination.GetComponent<RectTransform>().anchorMin = source.GetComponent<RectTransform>().anchorMin;
	}
	
	public void Play()
	{
		// Each deal starts from an empty list, then fills it from spin results when drtype
		// contains "O" or from timer results when it contains "F".
		cardsIndices.Clear();
		if (ABMainScript.drtype.Contains("O"))
			for (int i = 0; i < Globals.AB_SpinResultArray.Length; i++)
				cardsIndices.Add(Globals.AB_SpinResultArray[i]);
		else if (ABMainScript.drtype.Contains("F"))
		{
			for (int i = 0; i < Globals.AB_TimerResultArray.Length; i++)
				cardsIndices.Add(Globals.AB_TimerResultArray[i]);
		}

		ABMainScript.mainScriptObj.EnableDisableSelctableObjects(false);
		playFlag = true;
		startTime = Time.time;
	}
}
