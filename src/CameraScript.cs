/*
 * This coordinates the camera and scene side of a draw. Start stores the instance in
 * cameraScriptObj, finds TopMiddleCamera and ball_animation by name, and, outside the "ARoulette"
 * scene, fills the start trigger slots from objects named StartTriggers1, StartTriggers2 and so
 * on, enabling their colliders only when drtype starts with 'O'. CameraAnimationStart shows the
 * transaction id, on mobile non-American play swaps the table cameras for the roulette screen
 * objects, resets the shared StopBall and animation flags, starts the delayed zoom on other
 * platforms and turns the start triggers on. DeActiveObject and ActivateObject move the wheel
 * between layers and slide the canvases out and back by equal amounts. The static startPosNumber
 * is read by both ball scripts to pick their clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CameraScript : MonoBehaviour {

    /// <summary>
    /// This is a 1-based start position; the ball scripts subtract 1 to index their clip arrays.
    /// </summary>
    public static int startPosNumber = 19;
    public GameObject objBallAnimaion;

    public GameObject objTopMiddleCamera;
     public static bool boolStartAnim = true;

    public GameObject[] m_canvasArray;
    public GameObject m_newRouletteWheel;

    public Transform fixPos;

    /// <summary>
    /// These rects hold the running viewport offsets across calls, and each whole Rect is written
    /// to its camera, replacing that camera's previous viewport.
    /// </summary>
    Rect rect1;
    Rect rect2;

    public GameObject objTempBall;

    public static CameraScript cameraScriptObj;

    public GameObject[] arrStartPositions = new GameObject[8];
    public GameObject m_DupBallParent;

    public static float startRotValue;


    public static bool boolStartBallAnimation;


    // Use this for initialization
    void Start()
    {
        cameraScriptObj = this;

        objTopMiddleCamera = GameObject.Find("TopMiddleCamera");
        objBallAnimaion = GameObject.Find("ball_animation");
      
        // In the "ARoulette" scene, the slots keep whatever the inspector assigned, and the
        // activation loop in CameraAnimationStart is skipped as well.
        if ("ARoulette" != SceneManager.GetActiveScene().name)
        {
            if (RouletteMainScript.drtype[0] == 'O')
            {
                // The array length decides how many StartTriggersN objects are looked up; each
                // slot is overwritten by name.
                for (int i = 0; i < arrStartPositions.Length; i++)
                {
                    // GameObject.Find sees only active objects, so each StartTriggersN must be
                    // active and carry a BoxCollider when Start runs.
                    arrStartPositions[i] = GameObject.Find("StartTriggers" + (i + 1));
                    arrStartPositions[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                for (int i = 0; i < arrStartPositions.Length; i++)
                {
                    arrStartPositions[i] = GameObject.Find("StartTriggers" + (i + 1));
                    arrStartPositions[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// All the work runs before the single yield, so it happens during the first step, at the point
    /// StartCoroutine is called.
    /// </summary>
    public IEnumerator CameraAnimationStart()
    {
        if (RouletteMainScript.m_roulMainScript.txttranid != null)
        {
            // The transaction id is shown only when a bet was placed; otherwise the label is
            // cleared.
            if(Globals.TotalBet > 0 )
            {
                RouletteMainScript.m_roulMainScript.txttranid.text = "Tran Id:-" + Client.clientObj.trans_id.ToString();
            }
            else
            {
                RouletteMainScript.m_roulMainScript.txttranid.text = string.Empty;
            }
        }

        // This condition is the exact complement of the one guarding CameraZoom below, so each
        // platform gets either the screen swap or the zoom, never both.
        if (Globals.isMobile == true && Globals.isAmericanRoullete == false)
        {
            // GameObject.Find sees only active objects, so CanvasMain must still be active when
            // this runs.
            GameObject.Find("CanvasMain").SetActive(false);
            foreach (GameObject obj in TopLeftCamera.topLeftCameraObject.m_canvasTableObjects)
            {
                obj.GetComponent<Camera>().enabled = false;
            }
            foreach (GameObject obj in TopLeftCamera.topLeftCameraObject.m_rouletteScreenObects)
            {
                if (obj.GetComponent<Camera>())
                {
                    obj.GetComponent<Camera>().enabled = true;
                }
                else if (obj.gameObject.name == "inner_wheel2")
                {
                    obj.transform.Find("polySurface8766").GetComponent<MeshRenderer>().enabled = true;
                }
                else if (obj.gameObject.name == "outer_wheel2")
                {
                    obj.transform.Find("polySurface8840").GetComponent<MeshRenderer>().enabled = true;
                }
                else
                {
                    obj.gameObject.SetActive(true);
                }
            }
        }

        StopBall.boolHideToolTip = true;
        Globals.RestartBroadcastReseiver(true);
        boolStartAnim = false;
        // objTempBall is optional, but fixPos must be set whenever it is assigned.
        if (objTempBall != null)
            objTempBall.transform.position = fixPos.position;
        StopBall.boolAnimOver = false;

        // The zoom starts after a one-second delay, so it begins after this method has finished
        // its other steps.
        if (Globals.isMobile == false || Globals.isAmericanRoullete == true)
        {
            StartCoroutine(CameraZoom());
        }
        
        RouletteMainScript.m_roulMainScript.autoInputField.interactable = false;
        VirtualKeybourdScript.current.SetSelectedGameObject(transform.root.gameObject);
        if ("ARoulette" != SceneManager.GetActiveScene().name)
        {
            for (int i = 0; i < arrStartPositions.Length; i++)
            {
                arrStartPositions[i].SetActive(true);
            }
        }
        yield return null;
    }
    public void CloseServerPopUp()
    {
        Client.clientObj.ServerDisconnect();
        KRDB.objKrdb.KRDBDisconnect();
        SceneManager.LoadScene(0);
        Globals.isLoggedIn = false;
    }

    public void DeActiveObject()
    {
        // GetComponentsInChildren<Transform> includes the root itself. Each child must be set
        // explicitly because a GameObject's layer does not pass to its children.
        m_newRouletteWheel.layer = LayerMask.NameToLayer("CanvasTopMiddle");
        if (m_newRouletteWheel.layer == LayerMask.NameToLayer("CanvasTopMiddle"))
        {
            foreach (Transform child in m_newRouletteWheel.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = LayerMask.NameToLayer("CanvasTopMiddle");
            }
        }
        // The loop body runs four times (i = 0 to 3): camera 0's viewport x moves by -4, camera
        // 1's by +4, canvas 2 moves 2000 units left, and canvas 3 is hidden.
        for (int i = 0; i <= 3; i++)
        {
            rect1.x -= 1;
            m_canvasArray[0].GetComponent<Camera>().rect = rect1;

            rect2.x += 1;
            m_canvasArray[1].GetComponent<Camera>().rect = rect2;

            Vector3 pos = m_canvasArray[2].GetComponent<RectTransform>().transform.position;
            pos.x -= 500;
            m_canvasArray[2].GetComponent<RectTransform>().transform.position = pos;

            m_canvasArray[3].SetActive(false);
        }
    }

    public void ActivateObject()
    {
        // This mirrors DeActiveObject, putting the wheel and all its descendants back on the
        // Default layer.
        m_newRouletteWheel.layer = LayerMask.NameToLayer("Default");
        if (m_newRouletteWheel.layer == LayerMask.NameToLayer("Default"))
        {
            foreach (Transform child in m_newRouletteWheel.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = LayerMask.NameToLayer("Default");
            }
        }
        // Runs four times: this moves them 4 units and 2000 back, the same distance DeActiveObject
        // moved them. A call to each therefore returns to the same place.
        for (int i = 0; i <= 3; i++)
        {
            rect1.x += 1;
            m_canvasArray[0].GetComponent<Camera>().rect = rect1;

            rect2.x -= 1;
            m_canvasArray[1].GetComponent<Camera>().rect = rect2;

            Vector3 pos = m_canvasArray[2].GetComponent<RectTransform>().transform.position;
            pos.x += 500;
            m_canvasArray[2].GetComponent<RectTransform>().transform.position = pos;
            // Only the first of the four calls changes anything; the rest set an already active
            // object active.
            m_canvasArray[3].SetActive(true);
        }
    }

    /// <summary>
    /// This needs an Animator on TopMiddleCamera; setting CameraAnimationValue to 1 is the only
    /// step after the one-second wait.
    /// </summary>
    IEnumerator CameraZoom()
    {
        yield return new WaitForSeconds(1.0f);
        objTopMiddleCamera.GetComponent<Animator>().SetInteger("CameraAnimationValue", 1);
    }
}
