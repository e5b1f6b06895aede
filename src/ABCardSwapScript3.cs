/*
 * Animates the dealing of a round's cards from a fixed deck position onto the house, andar and
 * bahar slot images. Play fills the shared static index list from the round result and sets
 * playFlag. Update then calls CardSwapping every frame for the card at counter. That card flies
 * out to a waypoint, then on to its target image, and then snaps back to the deck. The house card
 * pauses for a second through Wait, and after the last card ReloadScene shows the winner, rebuilds
 * the chip panel and resets the counter, the list and the bet total.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ABCardSwapScript3 : MonoBehaviour
{

	public Sprite blankCard;
	
	
	public Image wincard;
	public Image andarCard;
	public Image baharCard;
	public Transform FixCard;
	public Transform swapCard;
	public Transform winCardTemp;
	
	
	
	/// <summary>
	/// Andar waypoints; each card picks entry 0 or 1 through rnum, so the array needs at least two
	/// elements.
	/// </summary>
	public Transform[] andarCardtemp;
	
	
	public Transform[] baharCardTemp;
	
	public float speed;

	/// <summary>
	/// Phase of the current card: 0 while flying to the waypoint, 1 on the frame that restarts the
	/// timer, larger while flying on to the target image; reset to 0 when the card lands.
	/// </summary>
	private int endCount;
	
	float startTime;
	float journeyLength;
	
	int counter;

	/// <summary>
	/// Waypoint index, 0 or 1, rerolled by CopyTransform each time a card lands, so each andar or
	/// bahar card picks its own waypoint.
	/// </summary>
	int rnum;
	
	bool playFlag;
	
	int angle;
	
	public Sprite[] cards;
	
	bool soundflag = true;
	
	public static ABCardSwapScript3 m_abcardSwapScript3;
	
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
	/// Sprite indices into cards in deal order: entry 0 is the house card, then odd positions go to
	/// bahar and even ones to andar. Static, so every instance of this class shares it.
	/// </summary>
	public static List<int> cardsIndices = new List<int>();
	public string path;

	public AudioClip baharCardsound;
	public AudioClip andarCardsound;
	public AudioClip houseCardsound;
	private AudioSource cardSound;
	/// <summary>
	/// Alternates so each side's sound plays only on the first frame of its card: the house card
	/// leaves it true, a bahar card flips it to false, an andar card back to true.
	/// </summary>
	private bool cardsoundflag;
	public GameObject housecardbox;
	public GameObject Abbox;
	private bool abBoxflag;

	void Start()
	{
		m_abcardSwapScript3 = this; 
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
		// Takes the second and third AudioSource on this GameObject, so the object needs at least
		// three of them.
		swapAudio = GetComponents<AudioSource>()[1];
		cardSound = GetComponents<AudioSource>()[2];
		doubleBet.interactable = false;
		startTime = Time.time;
		journeyLength = Vector3.Distance(FixCard.position, winCardTemp.position);
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if (playFlag && (counter < cardsIndices.Count))
		{
			if (counter != 0)
			{
				print(rnum + "rnum");
				// CheckWin(false) runs on every frame of every card after the house card.
				ABMainScript.mainScriptObj.CheckWin(false);
				if (counter % 2 == 0)
				{
					CardSwapping(FixCard, andarCardtemp[rnum], andarCard);
					if(cardsoundflag == false){
						cardsoundflag=true;
						cardSound.PlayOneShot(andarCardsound);
					}
				}
				else
				{
					CardSwapping(FixCard, baharCardTemp[rnum], baharCard);
					if(cardsoundflag==true)
					{
						cardsoundflag=false;
						cardSound.PlayOneShot(baharCardsound);
					}

				}
			}
			else
			{
				// House card: the sound flag lets HouseCard start once, while AbCard is started
				// again on each frame of this card's flight.
				CardSwapping(FixCard, winCardTemp, wincard);
				if (cardsoundflag == false)
				{
					cardsoundflag = true;
					cardSound.PlayOneShot(houseCardsound);
					StartCoroutine(HouseCard());
				}
				StartCoroutine(AbCard());
			}
		}
	}
	
	public void CardSwapping(Transform start, Transform end, Image cardSelect)
	{
		// Fraction of the leg covered is elapsed seconds times speed over the deck-to-house
		// distance, used for every leg. For example, speed 1500 and a 3000-unit distance give 0.5
		// after one second; Unity's Lerp clamps it to 1, which puts the card exactly on its
		// target.
		float distCover = (Time.time - startTime) * speed;
		journeyLength = Vector3.Distance(FixCard.position, winCardTemp.position);
		float fracJourney = distCover / journeyLength;
		// Entered once the card is within 0.5 of the waypoint, and kept afterwards by endCount
		// even as the card moves away from the waypoint.
		if (Vector3.Distance(swapCard.position, end.position) < 0.5f || endCount >= 1)
		{

			if (Vector3.Distance(swapCard.position, cardSelect.transform.position) > 0.5f)
			{
				endCount = endCount + 1;

				// The first frame at the waypoint only restarts the clock, so the second leg's
				// fraction starts from 0.
				if (endCount == 1)
				{
					startTime = Time.time;
					return;
				}

				swapCard.GetComponent<Image>().sprite = cards[cardsIndices[counter]];
				soundflag = true;
				
				// Second leg: blends the card's size, anchors, position and rotation from the
				// waypoint toward the target image.
				swapCard.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(end.GetComponent<RectTransform>().sizeDelta, cardSelect.GetComponent<RectTransform>().sizeDelta, fracJourney);
				swapCard.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(end.GetComponent<RectTransform>().anchoredPosition, cardSelect.GetComponent<RectTransform>().anchoredPosition, fracJourney);
				swapCard.GetComponent<RectTransform>().anchorMax = Vector2.Lerp(end.GetComponent<RectTransform>().anchorMax, cardSelect.GetComponent<RectTransform>().anchorMax, fracJourney);
				swapCard.GetComponent<RectTransform>().anchorMin = Vector2.Lerp(end.GetComponent<RectTransform>().anchorMin, cardSelect.GetComponent<RectTransform>().anchorMin, fracJourney);
				swapCard.position = Vector3.Lerp(end.position, cardSelect.transform.position, fracJourney);
				swapCard.rotation = Quaternion.Lerp(end.rotation, cardSelect.transform.rotation, fracJourney);

			}
			else
			{ 
				// Landed on the target image. For the house card, playFlag stops Update and Wait
				// resumes a second later with counter advanced; other cards advance here at once.
				if (counter == 0)
				{
					cardSelect.sprite = cards[cardsIndices[counter]];
					playFlag = false;
					StartCoroutine(Wait(1f));
					endCount = 0;
				}
				else
				{
					cardSelect.sprite = cards[cardsIndices[counter]];
					if (counter == cardsIndices.Count - 1)
					{
						// ReloadScene runs synchronously up to its first yield and clears
						// playFlag, so Update stops even though counter is incremented below.
						StartCoroutine(ReloadScene(1.0f));
					}

					
					startTime = Time.time;
					
					counter++;
					angle = 0;
					
					endCount = 0;
				}
				// Puts swapCard back on the deck position for the next card and rerolls rnum.
				CopyTransform(swapCard, start);

			}
		}
		
		else if (endCount == 0)
		{
			// First leg, deck to waypoint, showing the card face; swapSound plays once per card
			// because soundflag is cleared here and set again during the second leg.
			swapCard.GetComponent<Image>().sprite = cards[cardsIndices[counter]];
			swapCard.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(start.GetComponent<RectTransform>().sizeDelta, end.GetComponent<RectTransform>().sizeDelta, fracJourney);
			swapCard.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(start.GetComponent<RectTransform>().anchoredPosition, end.GetComponent<RectTransform>().anchoredPosition, fracJourney);
			swapCard.GetComponent<RectTransform>().anchorMax = Vector2.Lerp(start.GetComponent<RectTransform>().anchorMax, end.GetComponent<RectTransform>().anchorMax, fracJourney);
			swapCard.GetComponent<RectTransform>().anchorMin = Vector2.Lerp(start.GetComponent<RectTransform>().anchorMin, end.GetComponent<RectTransform>().anchorMin, fracJourney);
			if (soundflag)
			{
				swapAudio.PlayOneShot(swapSound);
				soundflag = false;
			}
			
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
		// playFlag is cleared before the yield so Update stops dealing during the one-second wait.
		playFlag = false;
		yield return new WaitForSeconds(waitTime);
		ABMainScript.mainScriptObj.ShowWinner();
		StartCoroutine(ABChipScript.thisObj.updatePanel(true));
		
		
		// Clears the round's indices and rewinds the sound flag and counter, so the next Play
		// starts again at the house card.
		cardsIndices.Clear();
		cardsoundflag = false;

		counter = 0;
		Globals.TotalBet = 0;
		abBoxflag = false;
	}
	
	public void CopyTransform(Transform destination, Transform source)
	{
		// Rerolled here so the next andar or bahar card may use a different waypoint.
		rnum = Random.Range(0, 2);
		destination.position = source.position;
		destination.rotation = source.rotation;
		destination.GetComponent<RectTransform>().sizeDelta = source.GetComponent<RectTransform>().sizeDelta;
		destination.GetComponent<RectTransform>().anchoredPosition = source.GetComponent<RectTransform>().anchoredPosition;
		destination.GetComponent<RectTransform>().anchorMax = source.GetComponent<RectTransform>().anchorMax;
		destination.GetComponent<RectTransform>().anchorMin = source.GetComponent<RectTransform>().anchorMin;
	}
	
	public void Play()
	{
		// Appends the result array matching the draw type: spin results when drtype contains "O",
		// timer results when it contains "F", nothing otherwise. The list is not cleared here;
		// ReloadScene empties it after a round.
		if (ABMainScript.drtype.Contains("O"))
		{
			for (int i = 0; i < Globals.AB_SpinResultArray.Length; i++)
				cardsIndices.Add(Globals.AB_SpinResultArray[i]);
		}
		else if (ABMainScript.drtype.Contains("F"))
		{
			for (int i = 0; i < Globals.AB_TimerResultArray.Length; i++)
				cardsIndices.Add(Globals.AB_TimerResultArray[i]);
		}
		// Disables the betting controls, then starts the deal timer from now.
		ABMainScript.mainScriptObj.EnableDisableSelctableObjects(false);
		playFlag = true;
		startTime = Time.time;
	}
	public IEnumerator HouseCard()
	{
		housecardbox.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		housecardbox.SetActive(false);
		
	}
	public IEnumerator AbCard()
	{
		
		Abbox.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		Abbox.SetActive(false);
	}
}
