/*
 * Drives the login screen: Login checks both fields and starts LoginFunction, which connects to
 * the server and then to KRDB and, if both succeed, stores the balance, sets Globals.isLoggedIn
 * and shows the terms window when showTermWindow is set. Update reads that flag each frame to show
 * the password-change canvas or the menu, and once logged in without a pending password change it
 * shows the menu and deactivates this object. isLoginPresed blocks a second attempt while one runs
 * and Update clears it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginScript : MonoBehaviour
{
    bool isConnected;
    bool isLoginPresed;
    InputField USERNAME;
    InputField USERPASSWORD;
    GameObject objClear;
    GameObject objCanvasMenu;
    public GameObject objCanvasSetPassword;
    public InputField oldPassword;
    public InputField NewPassword;
    public GameObject m_userIdLogout;
    public GameObject termsWindow;
    public bool showTermWindow;
    public string LoginType;

    // Use this for initialization
    void Start()
    {
        VirtualKeybourdScript.onSubmitDelegate = "Login";
        VirtualKeybourdScript.currentGameObject = this.gameObject;

        string[] qualityNames = QualitySettings.names;
        // If several levels are named Casino the last match wins; if none match the quality level
        // is left as it was.
        for (int i = 0; i < qualityNames.Length; i++)
        {
            if (qualityNames[i] == "Casino")
            {
                QualitySettings.SetQualityLevel(i, true);
            }
        }
        USERNAME = GameObject.Find("USERNAME").GetComponentInParent<InputField>();
        USERPASSWORD = GameObject.Find("PASSWORD").GetComponentInParent<InputField>();
        objCanvasMenu = GameObject.Find("CanvasMenu");
        // GameObject.Find only returns active objects, so the menu canvas must be found before it
        // is hidden here.
        objCanvasMenu.SetActive(false);
        objClear = GameObject.Find("ButtonClear");
        isConnected = false;
        isLoginPresed = false;
        USERNAME.ActivateInputField();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true every frame the key is held; with Shift+Tab both branches run and the
        // second leaves focus on the username.
        if (Input.GetKey(KeyCode.Tab))
        {
            USERPASSWORD.ActivateInputField();
        }

        if (Input.GetKey(KeyCode.Tab) & Input.GetKey(KeyCode.LeftShift))
        {
            USERNAME.ActivateInputField();
        }

        //code to redirect to menu scene       
       if ((!(objCanvasMenu.activeSelf)) &&  Globals.isLoggedIn && !Globals.changePasswd)
        {
            MenuScript.boolSetupLeftPanel = true;
            objCanvasSetPassword.SetActive(false);
            objCanvasMenu.SetActive(true);
            this.gameObject.SetActive(false);
        }
        //code to executed untill login process completes 
        if ((this.gameObject.activeSelf) &&  (!(objCanvasSetPassword.activeSelf)))
        {
            if (Globals.isLoggedIn)
            {
                isLoginPresed = false;
                MenuScript.boolSetupLeftPanel = true;

                // The password-change canvas waits while the terms window is open; after Agreement
                // hides it, the next Update shows that canvas.
                if ((!termsWindow.activeSelf) && (Globals.changePasswd))
                {
                    objCanvasSetPassword.SetActive(true);
                }
                else
                {
                    objCanvasMenu.SetActive(true);
                }
            }

            // Clearing the guard after a failed attempt lets the next Login try again.
            if (!Globals.isLoggedIn)
            {
                if (isLoginPresed)
                {
                    isLoginPresed = false;
                }
            }

            if (Input.GetKeyDown(KeyCode.Return))
            Login();
        }

    }

    public void ResetPassword()
    {
        Client.clientObj.Resetpassword(oldPassword.text,NewPassword.text);
    }
	public void setbrowserReq()
	{
		Client.clientObj.setbrowserReq ();
	}

    public void ResetPwdCancle()
    {
        Globals.isLoggedIn = false;
        Application.Quit();
    }

    public void Login()
    {
        if(USERNAME.text.Equals(string.Empty) || USERPASSWORD.text.Equals(string.Empty))
        {
            MessageBox.Show("Enter a UserName and Password");
            return;
        }

        // StartCoroutine fails on an inactive object, hence the check.
        if (gameObject.activeInHierarchy)
            StartCoroutine(LoginFunction());
    }

    IEnumerator LoginFunction()
    {
        yield return new WaitForEndOfFrame();
        // If Login runs twice in one frame, both coroutines resume here; the first sets the guard
        // and the second does nothing.
        if (!isLoginPresed)
        {
            isLoginPresed = true;
            Globals.UserName = USERNAME.text;
            Globals.UserPassword = USERPASSWORD.text;

            // wait for Server
            bool bConnect = Client.clientObj.ConnectToServer();

            // wait for KRDB
            bool bKrdb = false;
            // KRDB is tried only after the server connects; either failure leaves isLoggedIn
            // false.
            if (bConnect)
            {
                bKrdb = KRDB.objKrdb.ConnectToKRDB();
                if (bKrdb)
                {
                    // The balance is shown on the still-hidden menu canvas before isLoggedIn lets
                    // Update reveal it.
                    Globals.UserMoney = KRDB.objKrdb.Init();
                    objCanvasMenu.GetComponent<MenuScript>().ShowBalance();
                    Globals.isLoggedIn = true;
                    termsWindow.SetActive(showTermWindow);
                    VirtualKeybourdScript.current.SetSelectedGameObject(transform.root.gameObject);
                    m_userIdLogout.transform.GetChild(0).GetComponent<Text>().text = Globals.machine.ToString();
                }
                else
                {
                    Globals.isLoggedIn = false;
                }
            }
            else
            {
                Globals.isLoggedIn = false;
            }
        }
    }

    public void Shutdown()
    {
        Globals.isLoggedIn = false;
        Application.Quit();
    }

    public void Clear()
    {
        USERNAME.text = string.Empty;
        USERPASSWORD.text = string.Empty;
    }

    public void Agreement()
    {
        termsWindow.SetActive(false);
    }

}
