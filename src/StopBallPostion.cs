/*
 * Runs the end-of-spin sequence for the roulette wheel. PositionToStopBall picks the stopping
 * number from the draw type, stops the inner wheel animator and starts BacktoBetsDelay. That
 * coroutine waits, records the final result, places a trophy under the matching "Trophy<n>"
 * object, replays winning bets on their buttons, then starts Move. Move slides the entries of
 * Globals.m_looseObj toward the upper canvas point and then those of Globals.m_winObj toward the
 * lower one, step by step, and when both lists are empty it runs stopMove, which waits for any
 * shown list to close and then resets balance, bets and interactivity.
 */
using UnityEngine;
using System.Collections;
using System;

using Kimaya;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Text;
using UnityEngine.UI;
using TMPro;

public class StopBallPostion : MonoBehaviour
{
	public Transform m_ballTransform;
	public int valBallStop;
	public GameObject objAnimatedBall;
	public GameObject objBall;
	GameObject objTopMiddleCamera;
	public GameObject objCanvasMain;
	/// <summary>
	/// Set true in PositionToStopBall and cleared again in ReloadBalance, so it stays true for the
	/// whole result sequence; static, so it is shared by all instances.
	/// </summary>
	public static bool boolAnimOver = false;
	public static bool boolHideToolTip					= false;
	public GameObject M_canvasTrophy;
	public GameObject objTrophy;
	/// <summary>
	/// Static and cleared in Start; BacktoBetsDelay creates it only once and then reparents the
	/// same trophy every round.
	/// </summary>
	public static GameObject tempObjTrophy;

	bool m_deActive 						= false;
	float m_wheelAnimLength 				= 0f;
	Animation anim							= null;
	int m_lastState							= 0;
	bool m_move = false;
	public bool m_youWin=false;
	/// <summary>
	/// Assigned in Start, so it points at the last instance that started.
	/// </summary>
	public static StopBallPostion m_stopBall;
	void Start ()
	{
		m_stopBall = this;
		tempObjTrophy = null;
		// On mobile layouts that are not American, the trophy canvas stays hidden until
		// BacktoBetsDelay shows it.
		if (Globals.isMobile && !Globals.isAmericanRoullete) 
		{
			M_canvasTrophy.SetActive (false);
		}
		// Scene lookups replace any inspector value; objTopMiddleCamera must be found here because
		// BacktoBetsDelay drives its Animator on desktop and American layouts.
		objAnimatedBall 		= GameObject.Find ("ball_animation");
		objTopMiddleCamera 		= GameObject.Find ("TopMiddleCamera");
	}

	public void InnerWheelAnimationStart()
	{
		// Sets the absolute local Y angle rather than adding to the current rotation.
		StartBallAnimationPosition.starBallAnimationObj.InnerWheelAnimation.transform.localEulerAngles = new Vector3 (0, Globals.AngleToRotateInnerWheel, 0);
			
	}

	public void PositionToStopBall()
	{
		// The checks run in the order F, T, O and the first match wins; if none matches,
		// valBallStop keeps its previous value. BacktoBetsDelay repeats the same order.
		if (RouletteMainScript.drtype.Contains ("F")) {
			valBallStop = Globals.valStopRTimer;
		} else if (RouletteMainScript.drtype.Contains ("T")) {
			valBallStop = Globals.valStopRTable;
		} else if (RouletteMainScript.drtype.Contains ("O")) {
			valBallStop = Globals.valStopRSpin;
		}
		boolAnimOver 	= true;

		StartBallAnimationPosition.starBallAnimationObj.InnerWheelAnimation.GetComponentInParent<Animator> ().SetBool ("AnimateInnerWheel", false);
		RouletteMainScript.m_roulMainScript.winamouttext.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
		// The coroutine runs on its own timeline, so the zoom steps below still run in this same
		// frame.
		StartCoroutine (BacktoBetsDelay ());
		
		if (Globals.IsZoomArRoulette)
		{
			CameraScript.cameraScriptObj.objTopMiddleCamera.GetComponent<Animator> ().SetBool ("CameraZoomAnimation", false);
		}
		
		// Zoom-out happens only outside the "ARoulette" scene and only on desktop or American
		// layouts.
		if("ARoulette" != SceneManager.GetActiveScene().name)
		{
			if (!Globals.isMobile || Globals.isAmericanRoullete) 
			{
				RouletteZoomScript.m_rouletteZoomScript.ZoomOutAnimationNEW ();
			}
		
		}
	}

	/// <summary>
	/// Started when Move has no chips left to move. It polls every 0.05 × WaitMultipler seconds (50
	/// ms at a multiplier of 1) until TopRightCamera.boolShowList is false, waits 0.5 s more, then
	/// resets the round.
	/// </summary>
	IEnumerator stopMove()
	{
		if("ARoulette" != SceneManager.GetActiveScene().name)
		{
			if (!Globals.isMobile || Globals.isAmericanRoullete) 
			{
				RouletteZoomScript.m_rouletteZoomScript.EnableUi ();
			}
		}
		while (TopRightCamera.boolShowList)
		{
			yield return new WaitForSeconds (0.05f * Globals.WaitMultipler);
		}
		
		yield return new WaitForSeconds (0.5f*Globals.WaitMultipler);
		ReloadBalance ();
	
		// Move turned this off; it comes back on only after ReloadBalance has run.
		Globals.boolInteractable = true;
		
		RouletteMainScript.m_roulMainScript.txttranid.text	= string.Empty;
		RouletteMainScript.m_roulMainScript.Reset ();
          if (!Globals.isMobile || Globals.isAmericanRoullete)
          {
               TopLeftCamera.topLeftCameraObject.objResult.SetActive(false);
          }
          Globals.GetLastDraw ();
	}
	
	IEnumerator Move()
	{
		// The ball animation is stopped and its first child hidden before any chips move.
		StartBallAnimationPosition.starBallAnimationObj.objBallAnimaion.GetComponentInParent<Animator>().SetBool("AnimateBall",false);
		StartBallAnimationPosition.starBallAnimationObj.objBallAnimaion.transform.GetChild (0).gameObject.SetActive (false);
	
		Globals.boolInteractable = false;
		// When both lists are empty, or Globals.ecount is nonzero, no chips animate and the round
		// goes straight to stopMove.
		if ((Globals.m_looseObj.Count == 0 && Globals.m_winObj.Count == 0) || Globals.ecount != 0)
		{
			if (Globals.isMobile && !Globals.isAmericanRoullete) 
			{
				TopLeftCamera.topLeftCameraObject.objResult.SetActive (false);
			}
			StartCoroutine ("stopMove");
		}
		else
		{
			if (Globals.isMobile && !Globals.isAmericanRoullete) 
			{
				TopLeftCamera.topLeftCameraObject.objResult.SetActive (false);
			}

			if (Globals.m_winObj.Count > 0) 
			{
				TopLeftCamera.boolPlayWinSound = true;
			}

			// Each pass moves only the m_looseObj entries while any remain; m_winObj entries move
			// only after that list has been cleared.
			while (Globals.m_looseObj.Count != 0 || Globals.m_winObj.Count != 0)
			{
				
				yield return new WaitForSeconds (0.01f*Globals.WaitMultipler);
				float FracLastJourney		= 0;
				float FracFirstJourney		= 0;
				float enddistance	= 0;
				float Firstdistance	= 0;
				int i=0,j=0;
				// Targets are read again on every pass, with Z taken from the canvas so chips stay
				// in the canvas plane.
				float canFistYVal 	= RouletteMainScript.m_roulMainScript.m_upObj.transform.position.y;
				float canEndYVal 	= RouletteMainScript.m_roulMainScript.m_downObj.transform.position.y;

				float canFirstXval 	= RouletteMainScript.m_roulMainScript.m_upObj.transform.position.x;
				float canEndXVAl 	= RouletteMainScript.m_roulMainScript.m_downObj.transform.position.x;

				float valZ			= RouletteMainScript.m_roulMainScript.m_canvas.transform.position.z;
				Vector3 canEnd 		= new Vector3(canEndXVAl,canEndYVal,valZ);
				Vector3 canFirst 	= new Vector3(canFirstXval,canFistYVal,valZ);
				int loos_last		= 0,win_last=0;

				int m_s1 = 0;
				int m_s2= 0;
				// Speeds are in world units per second; won chips move twice as fast as lost ones.
				if (!Globals.isMobile || Globals.isAmericanRoullete) 
				{
					m_s1 = 1200;
					m_s2 = 2400;
				} 
				else 
				{
					m_s1 = 10;
					m_s2 = 20;
				}


				if (Globals.m_looseObj.Count > 0)
				{
					loos_last = 0;
					for (j = 0; j < Globals.m_looseObj.Count; j++) 
					{
						if (Globals.m_looseObj[j].LooseObj != null)
						{
							Firstdistance=Vector3.Distance(Globals.m_looseObj[j].LooseObj.transform.position,canFirst);
							
							// Dividing speed × deltaTime by the remaining distance makes Lerp
							// advance a fixed amount per step. For example, 1200 × 0.02 / 480 =
							// 0.05, which moves the chip 24 units. Once the fraction reaches 1,
							// Lerp clamps and the chip lands on the target.
							FracFirstJourney = m_s1 * Time.deltaTime/ Firstdistance;
							Globals.m_looseObj[j].LooseObj.transform.position= Vector3.Lerp(Globals.m_looseObj[j].LooseObj.transform.position,canFirst, FracFirstJourney);
							// A chip counts as arrived once its y is within 1 unit below the upper
							// point's y, or above it.
							if(Globals.m_looseObj[j].LooseObj.transform.position.y > canFistYVal-1)
							{
								loos_last++;
							}
						}
						else
						{
							loos_last++;
						}
						// This only becomes true once every entry has been counted. Clearing the
						// list ends the for loop; stopMove starts here only if no won chips are
						// waiting.
						if(loos_last == Globals.m_looseObj.Count)
						{
							Globals.m_looseObj.Clear();
							if(Globals.m_winObj.Count == 0)
							{
								StartCoroutine("stopMove");
							}
						}
					}
				}
				else if(Globals.m_winObj.Count > 0)
				{
					for (i = 0; i < Globals.m_winObj.Count; i++) 
					{
						if (Globals.m_winObj[i].WinObj != null)
						{
							enddistance=Vector3.Distance(Globals.m_winObj[i].WinObj.transform.position,canEnd);
							FracLastJourney = m_s2 * Time.deltaTime/ enddistance;
							Globals.m_winObj[i].WinObj.transform.position= Vector3.Lerp(Globals.m_winObj[i].WinObj.transform.position,canEnd, FracLastJourney);
							// On desktop and American layouts a won chip counts within 2 units of
							// the target; on mobile it must sit exactly on it, which happens once
							// the Lerp fraction clamps to 1.
							if(Vector3.Distance(Globals.m_winObj[i].WinObj.transform.position , canEnd) <= 2 && (!Globals.isMobile || Globals.isAmericanRoullete))
							{
								win_last++;
							}
							else if(Globals.m_winObj[i].WinObj.transform.position == canEnd)
							{
								win_last++;
							}
						}
						else
						{
							win_last++;
						}
						// A won chip whose WinObj is null counts as already at the exit.
						if(win_last == Globals.m_winObj.Count)
						{
							// Clearing the list makes the outer while loop exit on its next check.
							StartCoroutine("stopMove");
							Globals.m_winObj.Clear();
						}
					}
				}
			}
		}
		// This runs as soon as the chip loop ends, without waiting for stopMove to finish.
		if (!AutoSpinControler.thisObj.window.activeSelf || AutoSpinControler.thisObj.spin == 1) 
		{
			if("ARoulette" != SceneManager.GetActiveScene().name)
			{
				RouletteMainScript.m_roulMainScript.m_TierImage.transform.GetComponent<Button> ().enabled = true;
				RouletteMainScript.m_roulMainScript.m_TierImage.transform.GetComponent<Image> ().raycastTarget = true;
			}
		}
	}

	public IEnumerator BacktoBetsDelay()
	{
		Debug.Log("HIT TRIGGER FOR TROPHY");
		
		string drtype = System.Text.Encoding.UTF8.GetString (Globals.GameList [Globals.CurrentGameNumber].dr_type);

		// The wait is 4 s on desktop and American layouts, and 3 s on mobile, where the temporary
		// ball is also hidden.
		if(!Globals.isMobile || Globals.isAmericanRoullete)
		{
			yield return new WaitForSeconds (4*Globals.WaitMultipler);
		}
		if (Globals.isMobile && !Globals.isAmericanRoullete) 
		{
			yield return new WaitForSeconds (3*Globals.WaitMultipler);
			CameraScript.cameraScriptObj.objTempBall.GetComponent<MeshRenderer> ().enabled = false;
		}
		
		if (RouletteMainScript.m_roulMainScript.m_imageMasks != null)
		{
			foreach (GameObject m_object in RouletteMainScript.m_roulMainScript.m_imageMasks) 
			{
				m_object.SetActive (false);
			}
		}
		// The result is copied into FinalResult and the source is set to -1, so a later round
		// cannot reuse it.
		if (RouletteMainScript.drtype.Contains ("F")) {
			TopLeftCamera.FinalResult = Globals.valStopRTimer;
			Globals.valStopRTimer = -1;
		} else if (RouletteMainScript.drtype.Contains ("T")) {
			TopLeftCamera.FinalResult = Globals.valStopRTable;
			Globals.valStopRTable = -1;
		} else if (RouletteMainScript.drtype.Contains ("O")) {
			TopLeftCamera.FinalResult = Globals.valStopRSpin;
			Globals.valStopRSpin = -1;
		}


		if (Globals.isMobile && !Globals.isAmericanRoullete) {
			M_canvasTrophy.SetActive (true);
		}
              // The parent is found by name, so a result of 17 needs an object named "Trophy17".
              // Passing false keeps the trophy's local transform.
              if (tempObjTrophy == null)
              {
                   tempObjTrophy = Instantiate(objTrophy);
              }

		tempObjTrophy.transform.SetParent (GameObject.Find ("Trophy" + TopLeftCamera.FinalResult.ToString()).transform, false);


		tempObjTrophy.SetActive (true);

		print ("Animation Over = "+ System.DateTime.Now + " " + System.DateTime.Now.Millisecond);
		TopLeftCamera.PlaySound = true;
		TopLeftCamera.boolShowResulTopLeft = true;
		if (!Globals.isMobile || Globals.isAmericanRoullete) 
		{
			int valLast = 2;
			// The value 2 here is set back to 0 after Move starts.
			objTopMiddleCamera.GetComponent<Animator> ().SetInteger ("CameraAnimationValue", valLast);
		}
		RouletteMainScript.m_roulMainScript.m_Drtime.text = string.Empty;
		RouletteMainScript.m_roulMainScript.m_Drdate.text = string.Empty ;
		RouletteMainScript.m_roulMainScript.m_DrOltid.text = string.Empty;
		if (!Globals.isMobile || Globals.isAmericanRoullete)
		{
			yield return new WaitForSeconds(1*Globals.WaitMultipler);
		}
		else 
		{
			yield return new WaitForSeconds(1*Globals.WaitMultipler);
		}
		// For each bet row, the numbers other than -1 are joined with "-" to form the button name;
		// a row {3,6,-1} gives "3-6". The row is marked found if any of its numbers equals
		// FinalResult.
		if (Globals.timerBetPlaced && Globals.ecount ==0 && Globals.objLastBet.nballs!=null) 
		{
			int i =0;
			bool boolFlagFind=false;
			for (i=0;i<Globals.objLastBet.total;i++)
			{
				string strSendBallValue = string.Empty;
				boolFlagFind=false;
				for(int j=0;j<Globals.objLastBet.nballs.GetLength(1);j++)
				{
					if(Globals.objLastBet.nballs[i,j]!=-1)
					{
						strSendBallValue += Globals.objLastBet.nballs[i,j].ToString();
					
						if(TopLeftCamera.FinalResult == Globals.objLastBet.nballs[i,j])
						{
							boolFlagFind=true;
						}
					}
					// The hyphen is added only before a column that is not -1, so trailing -1
					// columns add nothing.
					if (j+1 < Globals.objLastBet.nballs.GetLength (1)) {
						if (Globals.objLastBet.nballs [i, j + 1] != -1)
							strSendBallValue += "-";
					}
			
				}
				if(boolFlagFind)
				{
					ButtonMouseEvent CurrentObject;
					// If Find under BetButtons returns null, GetComponent throws and the lookup
					// falls back to m_betsTierschild.
					try
					{
						CurrentObject = RouletteMainScript.m_roulMainScript.BetButtons.transform.Find(strSendBallValue).GetComponent<ButtonMouseEvent>();
					}
					catch
					{
						CurrentObject = RouletteMainScript.m_roulMainScript.m_betsTierschild.transform.Find(strSendBallValue).GetComponent<ButtonMouseEvent>();
					
					}
		
					// CurrentBet must be set before WinInsatnce runs.
					CurrentObject.CurrentBet = Globals.objLastBet.nbet[i];
					CurrentObject.WinInsatnce();
				}
				if(!Globals.isMobile || Globals.isAmericanRoullete)
				{
					RouletteMainScript.m_roulMainScript.WinCoinInstancesContainer.transform.SetParent(RouletteMainScript.m_roulMainScript.m_swapObject.transform.parent);
				}
			
			}
			if(!Globals.isMobile || Globals.isAmericanRoullete)
			{
				RouletteMainScript.m_roulMainScript.CopyTransform (RouletteMainScript.m_roulMainScript.WinCoinInstancesContainer.transform,RouletteMainScript.m_roulMainScript.m_swapObject.transform);
			
			}
			
		}
		if(!Globals.isMobile || Globals.isAmericanRoullete)
		{
			yield return new WaitForSeconds (4*Globals.WaitMultipler);
		}
		else 
		{
			yield return new WaitForSeconds(1*Globals.WaitMultipler);
		}
		// On mobile, the table cameras are switched on, the wheel cameras off, the meshes of the
		// two named wheels hidden, and the other wheel objects deactivated.
		StartCoroutine ("Move");
		if (!Globals.isMobile || Globals.isAmericanRoullete) 
		{
			m_lastState = 0;
			objTopMiddleCamera.GetComponent<Animator> ().SetInteger ("CameraAnimationValue", m_lastState);
		} 
		else 
		{
			objCanvasMain.SetActive (true);

			foreach (GameObject tableCAM in TopLeftCamera.topLeftCameraObject.m_canvasTableObjects) 
			{
				tableCAM.GetComponent<Camera> ().enabled = true;
			}
			
			foreach (GameObject rouletteObject in TopLeftCamera.topLeftCameraObject.m_rouletteScreenObects) 
			{
				if (rouletteObject.GetComponent<Camera> ()) 
				{
					rouletteObject.GetComponent<Camera> ().enabled = false;
                         
				}
				else if (rouletteObject.gameObject.name == "inner_wheel2") 
				{
					rouletteObject.transform.Find("polySurface8766").GetComponent<MeshRenderer> ().enabled = false;
				} 
				else if (rouletteObject.gameObject.name == "outer_wheel2") 
				{
					rouletteObject.transform.Find("polySurface8840").GetComponent<MeshRenderer> ().enabled = false;
				} 
				else
				{
					rouletteObject.gameObject.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Resets the per-round state: animation flags, the temporary ball's position and every bet
	/// slot. It fetches sales only for UserType 0.
	/// </summary>
	public void ReloadBalance()
	{
		Globals.RestartBroadcastReseiver (false);
		Globals.AnimationStartCounter = 0;
		Globals.boolAnimRunnig = false;
		CameraScript.cameraScriptObj.objTempBall.transform.position = CameraScript.cameraScriptObj.fixPos.position;
		boolAnimOver = false;
		if (!Globals.isMobile || Globals.isAmericanRoullete)
		{
			objCanvasMain.SetActive (true);
		
		}
		if (Globals.UserType == 0) 
		{
			KRDB.objKrdb.Get_Sale ();
		}
		for (int j = 0; j < RouletteManager.RouletteBets.Length; j++) 
		{
			RouletteManager.RouletteBets [j] = 0;
		}
		Globals.GetLastDraw ();
		Globals.RestartBroadcastReseiver (false);
	}
}
