/*
 * Builds the Triple and TrippleJP scenes from one routine: BuildTriple and BuildTrippleJP call
 * Build with jp false or true. Each game-specific script type is chosen through T. The two main
 * scripts are different types, so their fields are filled through Set by reflection and their
 * handlers are bound by method name. Every field and method name used here must therefore exist on
 * whichever copy is chosen. Build makes the selector and both canvases, and BuildTable fills the
 * table before calling BuildWheels, BuildAuto and BuildInfo in that order.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "Triple" (MenuScript.strLevelTriple, TripleMainScript) and "TrippleJP" (strLevelTrippleJP,
    /// TrippleJPMainScript), desktop layout: the shared level selector, and the canvases it opens:
    /// the table (single cells "0".."9", double and triple cells "0".."99", rows, columns, lucky
    /// picks, panes, panels, chips), the wheels, the result list, the info window with the history
    /// and payout tabs, the auto play window and "Canvas History", where the detail pops up. The two
    /// games have a copy of each script; the scene is the same, with the copies.
    /// </summary>
    public static class TripleScene
    {
        /// <summary>
        /// The seconds the wheels' clip runs before its end event calls TripleResultAnimEnd.
        /// </summary>
        const float WheelSeconds = 3f;

        /// <summary>
        /// Builds the plain Triple scene, with jp false throughout.
        /// </summary>
        public static void BuildTriple()
        {
            Build(false);
        }

        /// <summary>
        /// Builds the jackpot scene. jp true swaps in the JP script copies and adds the jackpot
        /// wheel, the result multiplier, the win window and the history canvas's Canvas.
        /// </summary>
        public static void BuildTrippleJP()
        {
            Build(true);
        }

        /// <summary>
        /// When jp is false it returns triple unchanged. When jp is true it looks jpName up in the
        /// assembly of TrippleJPMainScript; Assembly.GetType needs the full name and returns null
        /// if there is no match, so the names passed here are found only as types outside any
        /// namespace.
        /// </summary>
        static Type T(bool jp, Type triple, string jpName)
        {
            return jp ? typeof(TrippleJPMainScript).Assembly.GetType(jpName) : triple;
        }

        // A field of a script, by the name both games' copies give it.
        static void Set(object script, string field, object value)
        {
            // The lookup runs on the runtime type of script and covers public and non-public
            // instance fields. GetField returns null for an unknown name, and also for a private
            // field declared only in a base class, and SetValue on that null throws. A value of
            // the wrong type makes SetValue throw ArgumentException.
            script.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
        }

        static void Build(bool jp)
        {
            // Both games share TrippleLevelSelector, and nothing in this part depends on jp.
            TrippleLevelSelector selector = Ui.Make("LevelSelector", null).AddComponent<TrippleLevelSelector>();
            Transform s = selector.transform;
            Ui.Label("Title", s, "Select Level");
            Ui.Make("DrawType", s).AddComponent<Image>();
            selector.arrSprite = new[] { new Sprite(), new Sprite(), new Sprite() };
            Ui.Label("RLSBalance", s, "");
            UnityEngine.Events.UnityAction[] levels = { selector.PlayLevel1, selector.PlayLevel2, selector.PlayLevel3, selector.PlayLevel4, selector.PlayLevel5 };
            selector.m_plays = new Button[5];
            // Each level i gets a button "Level" + i bound to levels[i - 1] and stored at
            // m_plays[i - 1]. It also gets six limit labels named column plus level, for example
            // "DoubleMax3" for level 3.
            for (int i = 1; i <= 5; i++)
            {
                selector.m_plays[i - 1] = Ui.Button("Level" + i, s, "Level " + i, levels[i - 1]);
                foreach (string column in new[] { "SingleMin", "SingleMax", "DoubleMin", "DoubleMax", "TrippleMin", "TrippleMax" })
                {
                    Ui.Label(column + i, s, "");
                }
            }
            Ui.Button("Back", s, "Back", selector.BackToMenu);

            GameObject canvas = Ui.Make("Canvas", null);
            GameObject canvasHistory = Ui.Make("Canvas History", null);
            // The table canvas comes first and "Canvas History" second, and both are hidden once
            // built.
            selector.m_canvas = new GameObject[] { canvas, canvasHistory };
            BuildTable(jp, canvas, canvasHistory);
            canvas.SetActive(false);
            canvasHistory.SetActive(false);
        }

        // The main script starts before the cells (their Start writes its m_trippleBUtScript), the
        // wheels, the left panel, AutoSpinControler and History (which read mainScript).
        static void BuildTable(bool jp, GameObject canvas, GameObject canvasHistory)
        {
            // The Canvas and AudioSource go on before the main script. main is typed as Component
            // because its class depends on jp.
            Transform t = canvas.transform;
            Canvas canvasComponent = canvas.AddComponent<Canvas>();
            canvas.AddComponent<AudioSource>();
            Component main = canvas.AddComponent(jp ? typeof(TrippleJPMainScript) : typeof(TripleMainScript));
            // The three result colours are red, green and blue, in that order.
            Set(main, "resultColors", new[] { Color.red, Color.green, Color.blue });
            Set(main, "objServerTime", Ui.Label("ServerTime", t, "").gameObject);
            Set(main, "m_screenBlock", Ui.Make("ScreenBlock", t));
            // Each of these seven labels is named exactly like the field it fills, so one loop
            // both creates and assigns it. txtplayerid is set apart because its label is named
            // PlayerId.
            foreach (string text in new[] { "balanceText", "totalPlayText", "totalWinText", "txttranid", "m_singleLimitText", "m_doubleLimitText", "m_trippleLimitText" })
            {
                Set(main, text, Ui.Label(text, t, ""));
            }
            Set(main, "txtplayerid", Ui.Label("PlayerId", t, ""));
            GameObject countdown = Ui.Make("Countdown", t);
            Set(main, "objCountdownTimer", countdown);
            Set(main, "countDownText", countdown.AddComponent<Text>());
            // Play is bound to main's method "Play" by name. CreateDelegate throws
            // ArgumentException if the chosen main type has no matching void, parameterless Play.
            Button play = Ui.Button("Play", t, "Play", (UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), main, "Play"));
            Set(main, "objPlay", play.gameObject);
            Set(main, "m_upObj", Anchor("LossAnchor", t, new Vector3(0f, 400f, 0f)));
            Set(main, "m_downObj", Anchor("WinAnchor", t, new Vector3(-400f, -400f, 0f)));

            // ClearBets, DoubleBet and ExitToMenu are bound through Handler. Undo, Repeat, Info
            // and History get no handler here.
            Button clear = Ui.Button("Clear", t, "Clear", Handler(main, "ClearBets"));
            Set(main, "clearButton", clear);
            Set(main, "undoButton", Ui.Button("Undo", t, "Undo"));
            Set(main, "m_lastBetButton", Ui.Button("LastBet", t, "Repeat"));
            Set(main, "m_doubleUpButton", Ui.Button("DoubleUp", t, "Double", Handler(main, "DoubleBet")));
            Set(main, "info", Ui.Button("Info", t, "Info"));
            Set(main, "history", Ui.Button("History", t, "History"));
            Button exit = Ui.Button("Exit", t, "Exit", Handler(main, "ExitToMenu"));
            Set(main, "m_exitButton", exit);
            // SingleClear, DoubleClear and TripleClear each call main's SingleBetReset,
            // DoubleBetReset or TripleBetReset, and each reset button is passed as the Button
            // argument. GetMethod without binding flags finds only public methods; a null result
            // makes CreateDelegate throw ArgumentNullException.
            foreach (string kind in new[] { "Single", "Double", "Triple" })
            {
                Button reset = Ui.Button(kind + "Clear", t, "Clear");
                MethodInfo method = main.GetType().GetMethod(kind + "BetReset");
                Ui.OnClick(reset, (UnityEngine.Events.UnityAction<Button>)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction<Button>), main, method), reset);
            }
            Toggle remove = Ui.Make("Remove", t).AddComponent<Toggle>();
            // Any change of Remove, on or off, sends the message "RemoveBet" to main's object; the
            // new value is not passed on.
            remove.onValueChanged.AddListener(on => main.SendMessage("RemoveBet"));
            Set(main, "m_removeToggle", remove);

            // The chips: "Toggle00".."Toggle7", as the chip scripts name them.
            Transform chips = Ui.Make("Chips", t).transform;
            // All nine chip toggles share the ToggleGroup on Chips, and each gets an AudioSource
            // and the chosen chip toggle script.
            ToggleGroup chipGroup = chips.gameObject.AddComponent<ToggleGroup>();
            foreach (string chip in new[] { "Toggle00", "Toggle0", "Toggle1", "Toggle2", "Toggle3", "Toggle4", "Toggle5", "Toggle6", "Toggle7" })
            {
                Toggle toggle = Ui.Make(chip, chips).AddComponent<Toggle>();
                toggle.group = chipGroup;
                toggle.gameObject.AddComponent<AudioSource>();
                toggle.gameObject.AddComponent(T(jp, typeof(ChipsToggleScript), "TrippleJPChipsToggleScript"));
            }

            // The left panel slides the three tables; each table holds its cells, rows, columns and
            // lucky picks.
            Component panel = Ui.Make("LeftPanel", t).AddComponent(T(jp, typeof(LeftPanelScript), "TrippleJPLeftPanelScript"));
            Transform[] points = new Transform[6];
            for (int i = 0; i < 6; i++)
            {
                points[i] = Anchor("Point" + i, panel.transform, new Vector3(i % 2 * 300f, i / 2 * 300f, 0f)).transform;
            }
            Set(panel, "interpolationPoints", points);
            Transform[] tables = new Transform[3];
            string[] names = { "Single", "Double", "Tripple" };
            // For table k the panel fields are built from the lower-cased name: k = 2 sets
            // "trippleTransfom", "trippleToggle" and "trippleText". The tables themselves are
            // children of t, not of the panel.
            for (int k = 0; k < 3; k++)
            {
                tables[k] = Ui.Make(names[k] + "Table", t).transform;
                Set(panel, names[k].ToLower() + "Transfom", tables[k]);
                Toggle toggle = Ui.Make(names[k] + "Toggle", panel.transform).AddComponent<Toggle>();
                toggle.gameObject.AddComponent(T(jp, typeof(OnToggleClickScript), "TrippleJPOnToggleClickScript"));
                Set(panel, names[k].ToLower() + "Toggle", toggle);
                Set(panel, names[k].ToLower() + "Text", Ui.Label("Label", toggle.transform, names[k]));
            }

            // The ten single cells 0 to 9 are kept in singleBetButtons. The 100 double and 100
            // triple cells, 0 to 99, are only parented to their tables.
            GameObject[] singles = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                singles[i] = Cell(tables[0], i, "SingleBetButton", "InputFieldSingle", T(jp, typeof(SingleBetButtonScript), "TrippleJPSingleBetButtonScript"));
            }
            Set(main, "singleBetButtons", singles);
            for (int i = 0; i < 100; i++)
            {
                Cell(tables[1], i, "DoubleBetButton", "InputFieldDouble", T(jp, typeof(DoubleBetButtonsScript), "TrippleJPDoubleBetButtonsScript"));
                Cell(tables[2], i, "TrippleBetButton", "InputFieldTriple", T(jp, typeof(TrippleBetButtonScript), "TrippleJPBetButtonScript"));
            }
            // Rows and columns get ten spots each, "Button0" to "Button9". The double lucky picks
            // have an empty prefix and are named just "5" and "10"; the triple ones are "Button5"
            // and "Button10".
            Spots(tables[1], "DoubleRows", "Button", T(jp, typeof(DoubleHorizontalBetScript), "TrippleJPDoubleHorizontalBetScript"), 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
            Spots(tables[1], "DoubleColumns", "Button", T(jp, typeof(DoubleVerticalBetScript), "TrippleJPDoubleVerticalBetScript"), 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
            Spots(tables[1], "DoubleLucky", "", T(jp, typeof(DoubleBetLuckyPickScript), "TrippleJPDoubleBetLuckyPickScript"), 5, 10);
            Spots(tables[2], "TrippleRows", "Button", T(jp, typeof(TrippleHorizontalBetScript), "TrippleJPHorizontalBetScript"), 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
            Spots(tables[2], "TrippleColumns", "Button", T(jp, typeof(TrippleVerticalBetScript), "TrippleJPVerticalBetScript"), 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
            Spots(tables[2], "TrippleLucky", "Button", T(jp, typeof(TrippleBetLuckyPickScript), "TrippleJPBetLuckyPickScript"), 5, 10);

            // The panes of the triple table: "Toggle0".."Toggle9" for 000-099 .. 900-999.
            Transform panes = Ui.Make("Panes", tables[2]).transform;
            // The pane toggles share one group and Toggle0 starts on. The same array fills both
            // m_toglesDesktop and triplePaneToggles.
            ToggleGroup paneGroup = panes.gameObject.AddComponent<ToggleGroup>();
            Toggle[] paneToggles = new Toggle[10];
            for (int i = 0; i < 10; i++)
            {
                paneToggles[i] = Ui.Make("Toggle" + i, panes).AddComponent<Toggle>();
                paneToggles[i].group = paneGroup;
                paneToggles[i].gameObject.AddComponent(T(jp, typeof(TripplePaneSelectedScript), "TrippleJPPaneSelectedScript"));
            }
            paneToggles[0].isOn = true;
            Set(main, "m_toglesDesktop", paneToggles);
            Set(main, "triplePaneToggles", paneToggles);

            // The result list keeps one fixed child; a row shows the triple, double and single of a
            // draw, a digit a Text, and the jackpot's multiplier.
            Ui.Label("Header", Ui.Make("ResultList", t).transform, "Results");
            // For k = 0, 1, 2 the row gets a child named names[2 - k] holding 3 - k digit labels:
            // Tripple has three, Double two and Single one.
            GameObject row = Ui.Prefab("ResultElement");
            for (int k = 0; k < 3; k++)
            {
                Transform digits = Ui.Make("Digits", Ui.Make(names[2 - k], row.transform).transform).transform;
                for (int d = 0; d < 3 - k; d++)
                {
                    Ui.Label("Digit" + d, Ui.Make("Digit" + d, digits).transform, "");
                }
            }
            // Only the JP row gets a Jackpot/Digits child with a Multiplier label.
            if (jp)
            {
                Ui.Label("Multiplier", Ui.Make("Digits", Ui.Make("Jackpot", row.transform).transform).transform, "");
            }
            Set(main, "objPrefabElement", row);

            // BuildWheels must run before BuildAuto, which reads main's wheelRotationScript back
            // through reflection.
            BuildWheels(jp, t, main, exit);
            BuildAuto(jp, t, main);
            BuildInfo(jp, t, main, canvasHistory);
        }

        static UnityEngine.Events.UnityAction Handler(Component script, string method)
        {
            // Binds a void, parameterless method of script by name, and throws at build time if
            // the script has no such method.
            return (UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), script, method);
        }

        static GameObject Anchor(string name, Transform parent, Vector3 position)
        {
            // Creates the object under parent and sets its world position. It is used for the loss
            // and win anchors and for the six panel points.
            GameObject go = Ui.Make(name, parent);
            go.transform.position = position;
            return go;
        }

        // A cell named by its number: Text, ButtonImage (BetValue, ClearButton, DelOverlay, Overlay,
        // ButtonLabel), the typed-amount field, and Win (child 3: BetValue, ButtonLabel, Image, Glow).
        static GameObject Cell(Transform table, int number, string tag, string field, Type script)
        {
            // The object is named by the number and tagged with the cell kind. ButtonImage, the
            // input field and Win all start inactive. The cell script is added only after every
            // child exists.
            GameObject go = Ui.Make(number.ToString(), table);
            go.tag = tag;
            go.AddComponent<Image>();
            go.AddComponent<AudioSource>();
            Ui.Label("Text", go.transform, number.ToString());
            Transform image = Ui.Make("ButtonImage", go.transform).transform;
            Ui.Label("BetValue", image, "");
            Ui.Button("ClearButton", image, null);
            Ui.Make("DelOverlay", image);
            Ui.Make("Overlay", image);
            Ui.Label("ButtonLabel", image, "");
            image.gameObject.SetActive(false);
            // field names the input field, for example InputFieldDouble. It is made with
            // ContentType.Standard and 5, then hidden.
            Ui.Field(field, go.transform, InputField.ContentType.Standard, 5).gameObject.SetActive(false);
            GameObject win = Ui.Make("Win", go.transform);
            win.AddComponent<Image>();
            Ui.Label("BetValue", win.transform, "");
            Ui.Label("ButtonLabel", win.transform, "");
            Ui.Make("Image", win.transform).AddComponent<Image>();
            Ui.Make("Glow", win.transform).AddComponent<Image>();
            win.SetActive(false);
            go.AddComponent(script);
            return go;
        }

        static void Spots(Transform table, string group, string prefix, Type script, params int[] numbers)
        {
            // Makes the group object under table, then one child per number named prefix plus
            // number, each with an Image, an AudioSource and the script.
            Transform parent = Ui.Make(group, table).transform;
            foreach (int n in numbers)
            {
                GameObject go = Ui.Make(prefix + n, parent);
                go.AddComponent<Image>();
                go.AddComponent<AudioSource>();
                go.AddComponent(script);
            }
        }

        // The wheels: ten digit Texts each; the clip "Play" ends in TripleResultAnimEnd (for the
        // jackpot, the jackpot wheel's "TrippleJPPlay" does).
        static void BuildWheels(bool jp, Transform t, Component main, Button exit)
        {
            GameObject wheels = Ui.Make("Wheels", t);
            wheels.AddComponent<AudioSource>();
            // The rotation script and the result-anim script share the Wheels object, and main
            // receives the rotation script as wheelRotationScript.
            Component wheel = wheels.AddComponent(T(jp, typeof(WheelRotationScript), "TrippleJPWheelRotationScript"));
            Component end = wheels.AddComponent(T(jp, typeof(TripleResultAnimScript), "TripleJPResultAnimScript"));
            Set(main, "wheelRotationScript", wheel);
            // Wheel1 to Wheel3 each get ten digit labels, stored in the fields "wheel" + w and
            // "wheel" + w + "Text", for example wheel2Text.
            for (int w = 1; w <= 3; w++)
            {
                GameObject go = Ui.Make("Wheel" + w, wheels.transform);
                Text[] texts = new Text[10];
                for (int i = 0; i < 10; i++)
                {
                    texts[i] = Ui.Label("Digit" + i, go.transform, "");
                }
                Set(wheel, "wheel" + w, go);
                Set(wheel, "wheel" + w + "Text", texts);
            }
            Text[] result = new Text[3];
            // WheelResult holds the three digit labels for resultText. It gets its own Animator as
            // ResultAnimator, separate from the Wheels Animator.
            GameObject resultAnim = Ui.Make("WheelResult", wheels.transform);
            for (int i = 0; i < 3; i++)
            {
                result[i] = Ui.Label("Digit" + i, resultAnim.transform, "");
            }
            Set(wheel, "resultText", result);
            Set(wheel, "gear", Ui.Make("Gear", wheels.transform));
            Set(wheel, "arrow", Ui.Make("Arrow", wheels.transform));
            Set(wheel, "m_exBT", exit.gameObject);
            Set(wheel, "m_exitButton", exit);
            Animator animator = wheels.AddComponent<Animator>();
            Set(wheel, "WheelAnimator", animator);
            Set(wheel, "ResultAnimator", resultAnim.AddComponent<Animator>());
            // animEnd sends TripleResultAnimEnd to the end script's object, so either result-anim
            // copy handles it by method name. The event goes on "TrippleJPPlay" for JP and on
            // "Play" otherwise, never on both.
            Action animEnd = () => end.SendMessage("TripleResultAnimEnd");
            if (jp)
            {
                GameObject jackpot = Ui.Make("JackpotWheel", wheels.transform);
                Animator jackpotAnimator = jackpot.AddComponent<Animator>();
                Set(wheel, "TrippleJackpotAnimator", jackpotAnimator);
                Set(wheel, "sphere", Ui.Make("Sphere", jackpot.transform).AddComponent<MeshRenderer>());
                // Ten new materials fill sphreMaterial on the rotation script.
                Material[] materials = new Material[10];
                for (int i = 0; i < materials.Length; i++)
                {
                    materials[i] = new Material();
                }
                Set(wheel, "sphreMaterial", materials);
                jackpotAnimator.AddEvent("TrippleJPPlay", WheelSeconds, animEnd);
            }
            else
            {
                animator.AddEvent("Play", WheelSeconds, animEnd);
            }
        }

        static void BuildAuto(bool jp, Transform t, Component main)
        {
            // main's autoButton and m_autoButton receive the same auto play control.
            // wheelRotationScript is then read back from main and given the count field. GetField
            // without flags finds only a public field, and a null result makes GetValue throw.
            AutoSpinControler auto = Ui.AutoPlay(t);
            Set(main, "autoButton", auto.auto);
            Set(main, "m_autoButton", auto.auto);
            Set(((Component)main.GetType().GetField("wheelRotationScript").GetValue(main)), "autoInputField", auto.count);
        }

        // InfoWindowNew: the history, payout and rules tabs; History lives on "Canvas History",
        // where the detail pops up.
        static void BuildInfo(bool jp, Transform t, Component main, GameObject canvasHistory)
        {
            // InfoWindowNew is a child of the table canvas and becomes main's InfoWindowPrefab.
            // Only JP also gets a Canvas on Canvas History as historyCanvas, plus an inactive
            // WinWindow with an OK button.
            GameObject info = Ui.Make("InfoWindowNew", t);
            Set(main, "InfoWindowPrefab", info);
            if (jp)
            {
                Set(main, "historyCanvas", canvasHistory.AddComponent<Canvas>());
                GameObject winWindow = Ui.Make("WinWindow", t);
                Ui.Button("Close", winWindow.transform, "OK", winWindow.AddComponent<CloseScript>().CloseButtonClick);
                winWindow.SetActive(false);
                Set(main, "Winwindow", winWindow);
            }
            Component infoScript = info.AddComponent(T(jp, typeof(InfoScript), "TrippleJPInfoScript"));
            ToggleGroup tabs = info.AddComponent<ToggleGroup>();
            // The three tab toggles share one group and fill toggleHistory, togglePayout and
            // toggleGameRules.
            foreach (string tab in new[] { "History", "Payout", "GameRules" })
            {
                Toggle toggle = Ui.Make(tab + "Tab", info.transform).AddComponent<Toggle>();
                toggle.group = tabs;
                Set(infoScript, "toggle" + tab, toggle);
            }

            // The History component is stored in a HistoryTalmetec variable, which compiles only
            // because History converts to HistoryTalmetec. The history window is a child of the
            // info window, not of Canvas History.
            HistoryTalmetec history = canvasHistory.AddComponent<History>();
            GameObject window = Ui.Make("HistoryWindow", info.transform);
            history.objHistory = window;
            history.recordesOn1Page = 5;
            Set(infoScript, "ObjHistory", window);
            // Only the PanelHistoryList under Panel gets the Header label, and PanelHistoryListMob
            // becomes its sibling. The PanelHistoryList under Back/Panel is left empty.
            Transform list = Ui.Make("PanelHistoryList", Ui.Make("Panel", window.transform).transform).transform;
            Ui.Label("Header", list, "History");
            Ui.Make("PanelHistoryListMob", list.parent);
            Ui.Make("Scrollbar", window.transform);
            Ui.Make("PanelHistoryList", Ui.Make("Panel", Ui.Make("Back", window.transform).transform).transform);
            Ui.Label("TotalTotalBet", window.transform, "");
            Ui.Label("TotalTotalWin", window.transform, "");
            // The page label and the four paging buttons sit on the info window. The label is also
            // m_navText, and the buttons are stored in the order Prev, Next, First, Last.
            history.page = Ui.Label("Page", info.transform, "");
            Set(infoScript, "m_navText", history.page);
            Set(infoScript, "m_navigateButtons", new[] {
                Ui.Button("Prev", info.transform, "<", history.prevpg), Ui.Button("Next", info.transform, ">", history.nextpg),
                Ui.Button("First", info.transform, "<<", history.homepg), Ui.Button("Last", info.transform, ">>", history.endpg) });
            // Close calls history's CloseButtonClick, then main's HistoryClose, and for JP the
            // info window's own CloseScript, in the order the listeners were added.
            Button close = Ui.Button("Close", info.transform, "Close", history.CloseButtonClick);
            close.onClick.AddListener(Handler(main, "HistoryClose"));
            if (jp)
            {
                close.onClick.AddListener(info.AddComponent<CloseScript>().CloseButtonClick);
            }

            GameObject payout = Ui.Make("Payout", info.transform);
            Component scheme = payout.AddComponent(T(jp, typeof(PayoutSchemeScript), "TrippleJPPayoutSchemeScript"));
            // A label is created and assigned only where the chosen PayoutSchemeScript copy has a
            // public field of that name, so either copy may lack any of these fifteen columns.
            foreach (string column in new[] { "Single", "Double", "Triple", "s1x", "s2x", "s3x", "s4x", "d1x", "d2x", "d3x", "d4x", "t1x", "t2x", "t3x", "t4x" })
            {
                FieldInfo field = scheme.GetType().GetField(column);
                if (field != null)
                {
                    field.SetValue(scheme, Ui.Label(column, payout.transform, "").gameObject);
                }
            }
            payout.SetActive(false);
            Set(infoScript, "objPayout", payout);
            // Payout and GameRules start hidden, and so do the history window and the info window
            // at the end.
            GameObject rules = Ui.Make("GameRules", info.transform);
            rules.SetActive(false);
            Set(infoScript, "objGameRules", rules);

            // The history row template; its TotalBet and TotalWin open the transaction's detail.
            GameObject row = Ui.Prefab("HistoryElement");
            foreach (string column in new[] { "OpeningBalance", "ClosingBalance", "PlayDraw", "TransactionID", "Date" })
            {
                Ui.Label(column, row.transform, "");
            }
            GameObject detail = HistoryDetailPrefab();
            GameObject element = Ui.Prefab("HistoryDetailElement");
            element.AddComponent<Image>();
            Ui.Label("Bet", element.transform, "");
            Ui.Label("Amount", element.transform, "");
            foreach (string column in new[] { "TotalBet", "TotalWin" })
            {
                GameObject go = Ui.Make(column, row.transform);
                TripleHistoryDetailScript script = go.AddComponent<TripleHistoryDetailScript>();
                script.boolWinTrans = column == "TotalWin";
                script.objHistoryPopUp = detail;
                script.objHistoryPopUpElement = element;
                go.AddComponent<Image>();
                go.AddComponent<Button>().onClick.AddListener(script.OpenHistoryDetails);
                Ui.Label("Label", go.transform, "");
            }
            Ui.Label("balanceChange", row.transform, "");
            Ui.Label("Result", row.transform, "");
            // The row template is stored on main as objElement, not on the history script.
            Set(main, "objElement", row);
            window.SetActive(false);
            info.SetActive(false);
        }

        // Panel: Columns, Scroll/Content for the bet rows, Footer, Header (title, transaction id); Close.
        static GameObject HistoryDetailPrefab()
        {
            // The Close button calls a CloseScript added to the detail root itself, and the built
            // root is returned to BuildInfo for both detail cells.
            GameObject detail = Ui.Prefab("HistoryDetail");
            Transform panel = Ui.Make("Panel", detail.transform).transform;
            Ui.Make("Columns", panel);
            Ui.Make("Content", Ui.Make("Scroll", panel).transform);
            Ui.Make("Footer", panel);
            Transform header = Ui.Make("Header", panel).transform;
            Ui.Label("Title", header, "");
            Ui.Label("TransactionId", header, "");
            Ui.Button("Close", detail.transform, "Close", detail.AddComponent<CloseScript>().CloseButtonClick);
            return detail;
        }
    }
}
