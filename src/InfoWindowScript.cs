/*
 * Drives the info window. Three toggles each show their own panel: how-to-play, payout or rules.
 * On every change the panels follow their toggles. For roulette-type games on mobile that are not
 * American roulette, a click sound plays. The navigation buttons are shown only on the how-to-play
 * page. Closing either switches the Matka canvases back or hides the window, then re-shows the
 * jackpot sphere if that script is present.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowScript : MonoBehaviour {
	public Toggle toggleHowToPlay;
	public Toggle togglePayout;
	public Toggle toggleGameRules;

	public GameObject objHowToPlay;
	public GameObject objPayout;
	public GameObject objGameRules;

    public Button[] m_navigateButtons;

	// Use this for initialization
	void Start () {
		toggleHowToPlay.onValueChanged.AddListener((bool value) => {
			TogglesOnValueChanged();
		});

		togglePayout.onValueChanged.AddListener((bool value) => {
			TogglesOnValueChanged();
		});

		toggleGameRules.onValueChanged.AddListener((bool value) => {
			TogglesOnValueChanged();
		});
	}
	
	/// <summary>
	/// Runs on every value change, including a toggle turning off, so one switch between pages may
	/// run it more than once. The else-if chain acts on the first toggle found on, in how-to-play,
	/// payout, rules order.
	/// </summary>
	void TogglesOnValueChanged () {
		objHowToPlay.SetActive(toggleHowToPlay.isOn);
		objPayout.SetActive(togglePayout.isOn);
		objGameRules.SetActive(toggleGameRules.isOn);

		if (toggleHowToPlay.isOn) {
			string type = System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type); 
			// Only the first character of the ASCII-decoded lt_type decides the roulette click
			// sound.
			if (type[0] == 'R')
			{
				if (Globals.isMobile && !Globals.isAmericanRoullete)
				{
					ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
				}
			}

            // The navigation buttons belong to the how-to-play page, so the other two pages hide
            // them.
            foreach (Button _nextButton in m_navigateButtons)
            {
                _nextButton.gameObject.SetActive(true);
            }

        }
		else if (togglePayout.isOn) {
			string type = System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
			if (type[0] == 'R')
			{
				if (Globals.isMobile && !Globals.isAmericanRoullete)
				{
					ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
				}
			}

			foreach (Button _nextButton in m_navigateButtons)
			{
				_nextButton.gameObject.SetActive(false);
			}
		}
		else if (toggleGameRules.isOn) {
			string type = System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
			if (type[0] == 'R')
			{
				if (Globals.isMobile && !Globals.isAmericanRoullete)
				{
					ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
				}
			}
			foreach (Button _nextButton in m_navigateButtons)
			{
				_nextButton.gameObject.SetActive(false);
			}
		}
	}

	public void CloseInfoWindow () {
		string type = System.Text.Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
		if (type[0] == 'R')
		{
			if (Globals.isMobile && !Globals.isAmericanRoullete)
			{
				ButtonsoundScript.objButtonsoundScript.OnclickBtnsound();
			}
		}

		// Game types containing "M" keep this object active and swap canvases instead. The
		// play-mode canvas is restored only on mobile outside American roulette.
		if (type.Contains("M"))
		{
			if (Globals.isMobile && !Globals.isAmericanRoullete)
			{
				MatkaMainScript.SetPlaymodeCanvas(true);
			}
			MatkaMainScript.mainScript.canvasMain.enabled = true;
			MatkaMainScript.mainScript.canvasInfo.enabled = false;
		}
		else
		{
			gameObject.SetActive(false);
		}
		// The null check covers scenes that have no single-jackpot script.
		if (SingleJPMainScript.mainScript != null)
			SingleJPMainScript.mainScript.Sphere.SetActive(true);
	}
}
