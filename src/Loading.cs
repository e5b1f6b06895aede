/*
 * Shows an animated loading bar while account data is requested, then loads the next scene. Init
 * and LoadingLevel run side by side and share the LoadLevel flag: Init requests player data or
 * sets the dealer's level, waits two seconds and sets the flag, and LoadingLevel fills LoaderFG
 * until it sees it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	GameObject LoadingFG;
	bool LoadLevel;

	// Use this for initialization
	void Start () {
		LoadingFG = GameObject.Find ("LoaderFG");
		LoadLevel = false;

		StartCoroutine ("LoadingLevel");
        StartCoroutine("Init");
    }
	
    IEnumerator Init()
    {
        if (Globals.UserType == (int)KRDB.KRDB_USERTYPE.PLAYER)
        {
            KRDB.objKrdb.Get_Sale();

            KRDB.objKrdb.Get_Level_Limit();

            KRDB.objKrdb.Get_Player_Level();
        }
        else if (Globals.UserType == (int)KRDB.KRDB_USERTYPE.DEALER)
        {

            Globals.currentGameLevel = 1;

        }

        yield return new WaitForSeconds(2f);
        LoadLevel = true;
    }

	IEnumerator LoadingLevel()
	{
		float divider = 0;

        while (true)
        {
            LoadingFG.GetComponent<Image>().fillAmount = divider;
			divider += 0.01f;
			yield return new WaitForSeconds(0.01f);
			// Steps of 0.01 give about 100 ticks per sweep before the bar restarts empty.
			if(divider >= 1.0f)
				divider = 0.0f;
			if (LoadLevel)
			{
                SceneManager.LoadSceneAsync(Globals.LevelName);
                break;
			}
		}
	
	}
}
