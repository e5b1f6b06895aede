/*
 * Builds the login scene's objects in code and wires their scripts together. BuildMenu runs first
 * and returns the MenuScript, and Build later reuses two of its objects: the user-id button for
 * the login script and the top bar for the report button. Next it creates the file reader, which
 * gets the connectivity and keyboard prefabs. Then it creates the message box, which gets its
 * MsgBox prefab. Last come the login canvas with its hidden terms window and the hidden
 * set-password canvas. The two password scripts end up sharing the same input fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The first scene, "Login" (Globals.m_gameName): the file reader with the connectivity and
    /// keyboard prefabs, the message box, the login canvas, the set-password canvas, the terms
    /// window, and the menu canvas with its game buttons.
    /// </summary>
    public static class LoginScene
    {
        /// <summary>
        /// Kept apart from the game scene names below, which BuildMenu copies into MenuScript.
        /// </summary>
        public const string Name = "Login";

        /// <summary>
        /// The game scenes MenuScript loads, by handler. "ARoulette", "ElsalixER" and "Derby" are
        /// the names the code compares or loads itself.
        /// </summary>
        public const string Roulette = "Roulette";
        /// <summary>
        /// BuildMenu assigns each of these values to the matching strLevel field of MenuScript, so
        /// editing a value here changes only what the menu gets.
        /// </summary>
        public const string RouletteMobile = "RouletteMobile";
        public const string AmericanRoulette = "ARoulette";
        public const string ElsalixRoulette = "ElsalixER";
        public const string Triple = "Triple";
        public const string TripleMobile = "TripleMobile";
        public const string Keno = "Keno";
        public const string Derby = "Derby";
        public const string Baccarat = "Baccarat";
        public const string AndarBahar = "AndarBahar";
        public const string FunAB = "FunAB";
        public const string ThreeDice = "ThreeDice";
        public const string Matka = "Matka";
        public const string SingleTargetJP = "SingleTargetJP";
        public const string SingleTarget = "SingleTarget";
        public const string FunTarget = "FunTarget";
        public const string TrippleJP = "TrippleJP";
        public const string DoubleJP = "DoubleJP";
        public const string Scratch = "Scratch";

        /// <summary>
        /// Creates five root objects with no parent: the menu canvas, FileReader, MessageBox,
        /// CanvasLogin and CanvasSetPassword. Only the two prefab builders make objects outside
        /// them.
        /// </summary>
        public static void Build()
        {
            // The menu comes first: MenuScript.Start finds its objects before LoginScript.Start
            // hides the menu.
            MenuScript menu = BuildMenu();

            FileReader fileReader = Ui.Make("FileReader", null).AddComponent<FileReader>();
            // Variant 2: the report page opens in "firefox" found on PATH (variant 0 starts the
            // kiosk's own /E-LE/firefox/firefox).
            fileReader.m_id = 2;
            fileReader.mkeyVal = 1;
            // Neither prefab refers to the login or menu scripts, so they could be built at any
            // point in this method.
            fileReader.objConnectivity = CanvasServerPrefab();
            fileReader.keyboard = KeyboardPrefab();

            // The message box is its own root rather than a child of the login canvas, so
            // deactivating that canvas leaves the box active.
            MessageBox messageBox = Ui.Make("MessageBox", null).AddComponent<MessageBox>();
            messageBox.messageBox = MsgBoxPrefab();

            GameObject canvasLogin = Ui.Make("CanvasLogin", null);
            canvasLogin.AddComponent<Canvas>();
            LoginScript login = canvasLogin.AddComponent<LoginScript>();
            Ui.Label("Title", canvasLogin.transform, "Login");
            Ui.Field("USERNAME", canvasLogin.transform, InputField.ContentType.Alphanumeric, 15);
            // The old and new password fields below use the same Password type and the same 8 as
            // this field, so a change to one limit alone would let them differ.
            Ui.Field("PASSWORD", canvasLogin.transform, InputField.ContentType.Password, 8);
            Ui.Button("ButtonLogin", canvasLogin.transform, "Login", login.Login);
            Ui.Button("ButtonClear", canvasLogin.transform, "Clear", login.Clear);
            Ui.Button("ButtonShutdown", canvasLogin.transform, "Shutdown", login.Shutdown);

            GameObject termsWindow = Ui.Make("TermsWindow", canvasLogin.transform);
            Ui.Label("Terms", termsWindow.transform, "Terms and conditions");
            Ui.Button("ButtonAgree", termsWindow.transform, "Agree", login.Agreement);
            // It is a child of the login canvas, so it is also hidden whenever that canvas is
            // inactive.
            termsWindow.SetActive(false);

            // A separate root, so it can be shown while the login canvas is inactive.
            GameObject canvasSetPassword = Ui.Make("CanvasSetPassword", null);
            canvasSetPassword.AddComponent<Canvas>();
            ChangePasswordScript changePassword = canvasSetPassword.AddComponent<ChangePasswordScript>();
            Ui.Label("Title", canvasSetPassword.transform, "Change Password");
            changePassword.inputFieldOld = Ui.Field("OldPassword", canvasSetPassword.transform, InputField.ContentType.Password, 8);
            changePassword.inputFieldNew = Ui.Field("NewPassword", canvasSetPassword.transform, InputField.ContentType.Password, 8);
            // The Canvas taken here is the one added to this object just above.
            changePassword.m_canvas = canvasSetPassword.GetComponent<Canvas>();
            // The button sends the change through the login script; ChangePasswordScript's own
            // ResetPassword is the on-screen keyboard's Enter once the button has been pressed.
            changePassword.changepass = Ui.Button("ButtonChange", canvasSetPassword.transform, "Change", login.ResetPassword);
            Ui.Button("ButtonCancel", canvasSetPassword.transform, "Cancel", login.ResetPwdCancle);
            // Starts hidden; the login script receives the object below through
            // objCanvasSetPassword.
            canvasSetPassword.SetActive(false);

            login.objCanvasSetPassword = canvasSetPassword;
            // The login script and ChangePasswordScript get the very same InputField instances, so
            // both read the same typed text.
            login.oldPassword = changePassword.inputFieldOld;
            login.NewPassword = changePassword.inputFieldNew;
            // This and the report button at the end use objects from the menu, so BuildMenu must
            // already have run.
            login.m_userIdLogout = menu.m_userIdLogout;
            login.termsWindow = termsWindow;
            login.showTermWindow = false;

            // The report button on the menu's options bar calls the login script.
            Ui.Button("ButtonReport", menu.m_topBar.transform, "Report", login.setbrowserReq);
        }

        /// <summary>
        /// Builds the menu canvas and returns its MenuScript with the user-id button, top bar,
        /// raycast block, group-button template, game buttons and all nineteen scene names set.
        /// </summary>
        static MenuScript BuildMenu()
        {
            GameObject canvasMenu = Ui.Make("CanvasMenu", null);
            canvasMenu.AddComponent<Canvas>();
            MenuScript menu = canvasMenu.AddComponent<MenuScript>();
            Transform t = canvasMenu.transform;

            // No MenuScript field is set for these three objects, so their names are all that ties
            // them to the menu.
            Ui.Label("Balance", t, "");
            Ui.Make("Loader", t).AddComponent<Image>();
            Ui.Make("PanelList", t);

            // The button gets no label text; its text is the UserIdText child added next. Build
            // later hands this object to the login script.
            menu.m_userIdLogout = Ui.Button("UserId", t, null, menu.OpenIdOptions).gameObject;
            Ui.Label("UserIdText", menu.m_userIdLogout.transform, "");
            menu.m_topBar = Ui.Make("TopBar", t);
            Ui.Button("ButtonLogout", menu.m_topBar.transform, "Logout", menu.LogOutSelected);
            // Starts hidden. Build adds the Report button to it later, next to Logout.
            menu.m_topBar.SetActive(false);

            menu.raycastimg = Ui.Make("RaycastBlock", t);
            // An Image is a raycast target by default, so while this object is active it can take
            // clicks meant for what lies behind it.
            menu.raycastimg.AddComponent<Image>();

            // A menu group's button: MenuItemClick gets the button itself and reads its label.
            GameObject element = Ui.Prefab("MenuElement");
            element.AddComponent<Image>();
            element.AddComponent<AudioSource>();
            // The template is bound to itself, so a copy that keeps this listener would still pass
            // the template object, not the copy.
            Ui.OnClick(element.AddComponent<Button>(), menu.MenuItemClick, element);
            Ui.Label("Label", element.transform, "");
            menu.objPanelElement = element;

            Transform games = Ui.Make("GamesMain", t).transform;
            GameButton(games, "RouletteTable", "Roulette table", menu.RouletteTableSelected);
            GameButton(games, "RouletteTimer", "Roulette", menu.RouletteTimerSelected);
            GameButton(games, "RouletteSpin", "Roulette spin", menu.RouletteSpinSelected);
            GameButton(games, "AmericanRouletteTimer", "American roulette", menu.RouletteAmericanTimerSelected);
            GameButton(games, "AmericanRouletteSpin", "American roulette spin", menu.RouletteAmericanSpinSelected);
            GameButton(games, "elsalixRouletteTimer", "Elsalix roulette", menu.ElsalixRouletteTimerSelected);
            GameButton(games, "elsalixRouletteSpin", "Elsalix roulette spin", menu.ElsalixRouletteSpinSelected);
            // The code shows and hides the mini roulette buttons but has no handler for them.
            Ui.Button("Mini12RouletteTable", games, "Mini roulette table");
            Ui.Button("Mini12RouletteTimer", games, "Mini roulette");
            Ui.Button("Mini12RouletteSpin", games, "Mini roulette spin");
            GameButton(games, "TargetTimer", "Triple chance", menu.TripleTimerSelected);
            GameButton(games, "TargetSpin", "Triple chance spin", menu.TripleSpinSelected);
            GameButton(games, "KenoTimer", "Keno", menu.KenoTimerSelected);
            GameButton(games, "KenoSpin", "Keno spin", menu.KenoSpinSelected);
            GameButton(games, "DerbyTimer", "Derby", menu.DerbyTimerSelected);
            GameButton(games, "DerbySpin", "Derby spin", menu.DerbySpinSelected);
            GameButton(games, "BaccaratTimer", "Baccarat", menu.BaccaratTimerSelected);
            GameButton(games, "BaccaratSpin", "Baccarat spin", menu.BaccaratSpinSelected);
            GameButton(games, "AndarBaharTimer", "Andar Bahar", menu.ABTimerSelected);
            GameButton(games, "AndarBaharSpin", "Andar Bahar spin", menu.ABSpinSelected);
            GameButton(games, "FunABTimer", "Fun Andar Bahar", menu.ABFunTimerSelected);
            GameButton(games, "FunABSpin", "Fun Andar Bahar spin", menu.ABFunSpinSelected);
            GameButton(games, "3DiceTimer", "Three Dice", menu.ThreeDiceTimerSelected);
            GameButton(games, "3DiceSpin", "Three Dice spin", menu.ThreeDiceSpinSelected);
            GameButton(games, "MatkaTimer", "Matka", menu.MatkaTimerSelected);
            GameButton(games, "MatkaSpin", "Matka spin", menu.MatkaSpinSelected);
            GameButton(games, "JPSingleTargetTimer", "Single target jackpot", menu.SingleJPTargetTimerSelected);
            GameButton(games, "JPSingleTargetSpin", "Single target jackpot spin", menu.SingleJPTargetSpinSelected);
            GameButton(games, "FunSingleTimer", "Fun target", menu.FunTargetTimerSelected);
            GameButton(games, "FunSingleSpin", "Fun target spin", menu.FunTargetSpinSelected);
            GameButton(games, "SingleTargetTimer", "Single target", menu.SingleTargetTimerSelected);
            GameButton(games, "SingleTargetSpin", "Single target spin", menu.SingleTargetSpinSelected);
            GameButton(games, "TrippleJPTimer", "Triple jackpot", menu.TrippleJPTimerSelected);
            GameButton(games, "TrippleJPSpin", "Triple jackpot spin", menu.TrippleJPSpinSelected);
            GameButton(games, "DoubleJPTimer", "Double jackpot", menu.DoubleJPTimerSelected);
            GameButton(games, "DoubleJPSpin", "Double jackpot spin", menu.DoubleJPSpinSelected);
            GameButton(games, "Scratch", "Scratch", menu.ScratchSelected);

            // The same constants as above; each handler above has a matching scene-name field
            // here.
            menu.strLevelRoulette = Roulette;
            menu.strLevelRouletteMobile = RouletteMobile;
            menu.strLevelAmericanRoulette = AmericanRoulette;
            menu.strLevelElsalixRoulette = ElsalixRoulette;
            menu.strLevelTriple = Triple;
            menu.strLevelTripleMobile = TripleMobile;
            menu.strLevelKeno = Keno;
            menu.strLevelDerby = Derby;
            menu.strLevelBaccarat = Baccarat;
            menu.strLevelAB = AndarBahar;
            menu.strLevelFunAB = FunAB;
            menu.strLevel3Dice = ThreeDice;
            menu.strLevelMatka = Matka;
            menu.strLevelSingleTargetjp = SingleTargetJP;
            menu.strLevelSingleTarget = SingleTarget;
            menu.strLevelFunTarget = FunTarget;
            menu.strLevelTrippleJP = TrippleJP;
            menu.strLevelDoubleJP = DoubleJP;
            menu.strLevelScratch = Scratch;
            return menu;
        }

        // A game button passes itself to its handler; MenuItemClick renames it to the game's lt_code.
        static void GameButton(Transform games, string name, string label, UnityEngine.Events.UnityAction<Button> handler)
        {
            Button button = Ui.Button(name, games, label);
            // Binding after creation is what lets the handler receive this exact button as its
            // argument.
            Ui.OnClick(button, handler, button);
        }

        /// <summary>
        /// CanvasServer: the connection's box canvas, with "Connectivity" holding Client, KRDB and
        /// the polling and keep-alive scripts; GameControl keeps it across scene loads.
        /// </summary>
        static GameObject CanvasServerPrefab()
        {
            GameObject canvasServer = Ui.Prefab("CanvasServer");
            canvasServer.AddComponent<Canvas>();
            canvasServer.AddComponent<GameControl>();
            GameObject connectivity = Ui.Make("Connectivity", canvasServer.transform);
            // Kept in a local because the server box built below is assigned to it.
            Client client = connectivity.AddComponent<Client>();
            connectivity.AddComponent<KRDB>();
            connectivity.AddComponent<ServerData>();
            connectivity.AddComponent<NullRequest>();

            // The box Client shows when the connection is lost, before it quits. Its button goes back
            // through CameraScript.CloseServerPopUp, on the box and off (its Start is the roulette's).
            GameObject serverBox = Ui.Prefab("ServerBox");
            GameObject panel = Ui.Make("Panel", serverBox.transform);
            Ui.Label("Message", panel.transform, "");
            CameraScript close = serverBox.AddComponent<CameraScript>();
            // Disabling stops Unity from calling Start or Update on this copy. The button's
            // listener still invokes CloseServerPopUp, because a UnityEvent calls the method
            // whether or not its component is enabled.
            close.enabled = false;
            Ui.Button("ButtonOk", panel.transform, "OK", close.CloseServerPopUp);
            client.objServerBox = serverBox;
            return canvasServer;
        }

        /// <summary>
        /// The on-screen keyboard with the event system; GameControl keeps it across scene loads.
        /// The keys are named as VirtualKeybourdScript parses them and tagged "Keyboard".
        /// </summary>
        static GameObject KeyboardPrefab()
        {
            GameObject keyboard = Ui.Prefab("Keyboard");
            // The EventSystem routes pointer and keyboard input to the UI. It is the only one this
            // file creates.
            keyboard.AddComponent<EventSystem>();
            keyboard.AddComponent<GameControl>();
            VirtualKeybourdScript script = keyboard.AddComponent<VirtualKeybourdScript>();
            script.Keybourd = Ui.Make("Keybourd", keyboard.transform);
            // Only Enter and Backspace are built. Each key passes itself to PrintLettAndNUmb,
            // which receives the Button rather than a character.
            foreach (string key in new[] { "Enter", "Backspace" })
            {
                Button button = Ui.Button(key, script.Keybourd.transform, null);
                // The tag "Keyboard" must exist in the project's tag list, because Unity throws
                // when an undefined tag is assigned.
                button.gameObject.tag = "Keyboard";
                Ui.OnClick(button, script.PrintLettAndNUmb, button);
            }
            // An empty container that is left active, unlike the hidden icon in the message box.
            script.keyboardNumber = Ui.Make("keyboardNumber", keyboard.transform);
            return keyboard;
        }

        /// <summary>
        /// MsgBox: the message text, a grandchild that ShowTransactionMsg switches on, and a close
        /// button.
        /// </summary>
        static GameObject MsgBoxPrefab()
        {
            GameObject msgBox = Ui.Prefab("MsgBox");
            MsgBoxScript script = msgBox.AddComponent<MsgBoxScript>();
            GameObject panel = Ui.Make("Panel", msgBox.transform);
            // The panel is the box's first child and this icon is the panel's first child, so the
            // icon sits at child 0 of child 0. Adding children before it moves that position.
            Ui.Make("TransactionIcon", panel.transform).SetActive(false);
            script.messageText = Ui.Label("Message", panel.transform, "");
            // Closing goes through the box's own script, not through the MessageBox holder above.
            Ui.Button("ButtonClose", panel.transform, "OK", script.CloseButtonClick);
            return msgBox;
        }
    }
}
