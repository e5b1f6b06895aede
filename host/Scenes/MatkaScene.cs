/*
 * Builds the Matka scene's object tree in code: Build makes the button sound and the level
 * selector, then three roots (the table canvas, the history canvas and the info window) that the
 * selector holds in m_canvas. BuildTable creates the chip strip, the play scheme chips, four tabs
 * of 230 bet cells with their row and digit-line bets, the action buttons and the result bar, and
 * returns the MatkaMainScript. BuildInfo and BuildHistory then fill that script in, and the
 * history button is parented to its object, so the table has to be built first. BuildResult links
 * the reels and win stars to their animators through timed clip events. Every root is created
 * active and hidden only at the very end.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "Matka" (MenuScript.strLevelMatka): the level selector, and the canvases it opens: the table
    /// with its Akda, SP, DP and Triple tabs of cells, the row and column bets, chips, play scheme,
    /// result reels, win stars and result bar, the auto play window; the info window; and the
    /// history canvas with its row template.
    /// </summary>
    public static class MatkaScene
    {
        /// <summary>
        /// When the result clip (ResultAnim 1) calls Resultimage.DotweenPLAY, and when the closing
        /// clip (ResultAnim 2) and the win image clips make their calls.
        /// </summary>
        const float ReelSeconds = 0.5f;
        /// <summary>
        /// Both the reels' closing call and the stars' clearing call use this delay, so changing it
        /// moves the two together.
        /// </summary>
        const float CloseSeconds = 0.5f;

        /// <summary>
        /// Ten chip denominations; both chip arrays are sized from this list, so adding a value
        /// adds one table chip and one scheme chip.
        /// </summary>
        static readonly int[] ChipValues = { 1, 2, 5, 10, 20, 30, 40, 50, 75, 100 };
        /// <summary>
        /// These names serve as object names, toggle labels and cell tags; Unity throws when a tag
        /// is not defined in the project's tag list, so all four must exist there.
        /// </summary>
        static readonly string[] Tabs = { "Akda", "SP", "DP", "Triple" };
        // The first cell of each tab: cell i of MatkaMainScript.betButtons bets on buttons[i].
        static readonly int[] TabStart = { 0, 10, 130, 220, 230 };

        /// <summary>
        /// The info and history builders both write into the MatkaMainScript that BuildTable
        /// returns, and the history button is parented to that script's object, so the table must
        /// come first.
        /// </summary>
        public static void Build()
        {
            // A standalone root that carries the shared button sound script and its AudioSource.
            ButtonsoundScript sound = Ui.Make("ButtonSound", null).AddComponent<ButtonsoundScript>();
            sound.gameObject.AddComponent<AudioSource>();

            MatkaLevelSelector selector = Ui.Make("LevelSelector", null).AddComponent<MatkaLevelSelector>();
            Transform s = selector.transform;
            Ui.Make("DrawType", Ui.Make("Header", s).transform).AddComponent<Image>();
            selector.arrSprite = Ui.Sprites(3);
            selector.btnaudio = selector.gameObject.AddComponent<AudioSource>();
            Ui.Label("LSBalance", s, "");
            Ui.Levels(s, selector.BackToMenu, selector.PlayLevel1, selector.PlayLevel2, selector.PlayLevel3, selector.PlayLevel4, selector.PlayLevel5);

            GameObject canvas = Ui.Make("Canvas", null);
            GameObject canvasHistory = Ui.Make("CanvasHistory", null);
            GameObject info = Ui.Make("InfoWindow", null);
            // Code that indexes m_canvas gets this order: 0 is the table canvas, 1 the history
            // canvas, 2 the info window.
            selector.m_canvas = new GameObject[] { canvas, canvasHistory, info };
            MatkaMainScript main = BuildTable(canvas);
            BuildInfo(info, main);
            BuildHistory(canvasHistory, main);
            // The roots are hidden only after every builder has run, so each script is added while
            // its object is active, but its Start waits until the selector activates that root.
            canvas.SetActive(false);
            canvasHistory.SetActive(false);
            info.SetActive(false);
        }

        // MatkaChipScript wakes before the main script starts (which calls its updatePanel); the
        // cells start after the selector has set their limits, as the canvas opens.
        static MatkaMainScript BuildTable(GameObject canvas)
        {
            Transform t = canvas.transform;
            MatkaChipScript chips = Ui.Make("Chips", t).AddComponent<MatkaChipScript>();
            // One ToggleGroup on the strip keeps at most one table chip on at a time; the scheme's
            // chips get no group.
            ToggleGroup chipGroup = chips.gameObject.AddComponent<ToggleGroup>();
            chips.chips = new Toggle[ChipValues.Length];
            MatkaPlaySchemeScript scheme = Ui.Make("PlaySchemePanel", t).AddComponent<MatkaPlaySchemeScript>();
            scheme.chipContainer = Ui.Make("SchemeChips", scheme.transform).transform;
            scheme.chips = new Toggle[ChipValues.Length];
            // Each pass makes one table chip under the strip and one loose scheme chip template,
            // both labelled with the same value; for example, i = 3 gives Toggle3 and a prefab
            // named 10.
            for (int i = 0; i < ChipValues.Length; i++)
            {
                GameObject chip = Ui.Make("Toggle" + i, chips.transform);
                chip.AddComponent<Image>();
                chips.chips[i] = chip.AddComponent<Toggle>();
                chips.chips[i].group = chipGroup;
                Ui.Label("Label", chip.transform, ChipValues[i].ToString());
                chip.AddComponent<MatkaChipToggleScript>().chipAudio = chip.AddComponent<AudioSource>();
                // The scheme chip is made with Ui.Prefab, which takes no parent, so nothing in
                // this loop places it under SchemeChips.
                GameObject prefab = Ui.Prefab(ChipValues[i].ToString());
                prefab.AddComponent<Image>();
                scheme.chips[i] = prefab.AddComponent<Toggle>();
                Ui.Label("Label", prefab.transform, ChipValues[i].ToString());
                prefab.AddComponent<MatkaPlaySchemeChipClickScript>();
            }

            canvas.AddComponent<Canvas>();
            // The canvas root gets two AudioSources; neither is assigned to a field in this
            // builder.
            canvas.AddComponent<AudioSource>();
            canvas.AddComponent<AudioSource>();
            MatkaMainScript main = canvas.AddComponent<MatkaMainScript>();
            main.canvasMain = canvas.GetComponent<Canvas>();
            main.balanceText = Ui.Label("BalanceText", t, "");
            main.totalBetText = Ui.Label("TotalBetText", t, "");
            main.totalWinText = Ui.Label("TotalWinText", t, "");
            main.countDownText = Ui.Label("Countdown", t, "");

            // The tabs: GameSwitchScript's toggles show one tab's cells at a time. The cells are
            // named by the number they bet on and tagged by their tab; each tab's rows of ten are
            // MatkaVerticalBet's (named by their row of betButtons), the 23-cell lines down each
            // last digit MatkaHorizontalBet's (named by the digit).
            GameObject switcher = Ui.Make("GameSwitch", t);
            ToggleGroup tabGroup = switcher.AddComponent<ToggleGroup>();
            GameSwitchScript tabs = switcher.AddComponent<GameSwitchScript>();
            Toggle[] toggles = new Toggle[Tabs.Length];
            Canvas[] contents = new Canvas[Tabs.Length];
            // There are 230 slots, matching TabStart's last entry: Akda 0-9, SP 10-129, DP
            // 130-219, Triple 220-229. MatkaMainScript.buttons must hold at least that many names.
            main.betButtons = new MatkaBetButtonScript[230];
            for (int k = 0; k < Tabs.Length; k++)
            {
                GameObject toggle = Ui.Make(Tabs[k] + "Toggle", switcher.transform);
                toggle.AddComponent<Image>();
                toggles[k] = toggle.AddComponent<Toggle>();
                toggles[k].group = tabGroup;
                // Only Akda starts on, with a black label and an enabled Canvas; the other three
                // tabs start with grey labels and disabled canvases.
                toggles[k].isOn = k == 0;
                Ui.Label("Label", toggle.transform, Tabs[k]).color = k == 0 ? Color.black : Color.gray;
                GameObject tab = Ui.Make(Tabs[k], t);
                contents[k] = tab.AddComponent<Canvas>();
                contents[k].enabled = k == 0;
                // TabStart[k + 1] is the end bound, which is why TabStart has five entries for
                // four tabs; for example, k = 2 builds cells 130 to 219, the 90 DP cells.
                for (int i = TabStart[k]; i < TabStart[k + 1]; i++)
                {
                    GameObject cell = Ui.Make(MatkaMainScript.buttons[i], tab.transform);
                    cell.tag = Tabs[k];
                    cell.AddComponent<Image>();
                    main.betButtons[i] = cell.AddComponent<MatkaBetButtonScript>();
                    main.betButtons[i].betText = Ui.Label("Bet", cell.transform, "");
                }
                Transform rows = Ui.Make("VerticalBets", tab.transform).transform;
                // Rows are the tens of betButtons: Akda gets row 0, SP rows 1 to 12, DP rows 13 to
                // 21 and Triple row 22, so 1 + 12 + 9 + 1 = 23 row buttons in all, each named by
                // its row index.
                for (int r = TabStart[k] / 10; r < TabStart[k + 1] / 10; r++)
                {
                    Ui.Button(r.ToString(), rows, ">").gameObject.AddComponent<MatkaVerticalBet>();
                }
            }
            // The tab arrays are handed over in Tabs order, index 0 Akda through index 3 Triple.
            tabs.toggleAkda = toggles[0];
            tabs.toggleSP = toggles[1];
            tabs.toggleDP = toggles[2];
            tabs.toggleTriple = toggles[3];
            tabs.objAkda = contents[0];
            tabs.objSP = contents[1];
            tabs.objDP = contents[2];
            tabs.objTriple = contents[3];
            Transform lines = Ui.Make("HorizontalBets", t).transform;
            // The ten digit lines, 0 to 9, are made once on the canvas itself rather than once for
            // each tab.
            for (int d = 0; d < 10; d++)
            {
                Ui.Button(d.ToString(), lines, "v").gameObject.AddComponent<MatkaHorizontalBet>();
            }

            // Of these buttons only Home gets a click listener in this builder.
            main.clearButton = Ui.Button("Clear", t, "Clear");
            main.undoButton = Ui.Button("Undo", t, "Undo");
            main.lastBetButton = Ui.Button("LastBet", t, "Repeat");
            main.doubleUpButton = Ui.Button("DoubleUp", t, "Double");
            main.spinButton = Ui.Button("Spin", t, "Spin");
            main.infoButton = Ui.Button("Info", t, "Info");
            main.homeButton = Ui.Button("Home", t, "Home", main.BackToMenu);
            main.deleteToggle = Ui.Make("Delete", t).AddComponent<Toggle>();

            // The result bar keeps one fixed child; each result is a copy of the element.
            main.objResultPanel = Ui.Make("ResultPanel", t);
            Ui.Label("Title", main.objResultPanel.transform, "Results");
            main.objResultElement = Ui.Prefab("ResultElement");
            Ui.Label("Result", main.objResultElement.transform, "");

            BuildResult(t, main);

            // The auto play controller is created under the table, and its return value is not
            // kept.
            Ui.AutoPlay(t);
            return main;
        }

        // The reels: WinResultCanvas shows while a result plays, three slots of 40 digits each
        // (slotN/Element) and their spinning copies (ReelN). The clip ResultAnim 1 blanks the slots
        // and calls DotweenPLAY; ResultAnim 2 calls EnableSlotOriginal, which hides the canvas. The
        // win image clip WinImageanim 1 and 2 lights and clears the stars.
        static void BuildResult(Transform t, MatkaMainScript main)
        {
            GameObject result = Ui.Make("Result", t);
            Resultimage reels = result.AddComponent<Resultimage>();
            // The result Animator sits on the same object as Resultimage, and the clip events
            // added at the end of this method call into that script.
            main.m_resultanim = result.AddComponent<Animator>();
            main.win1 = new AudioClip();
            GameObject winCanvas = Ui.Make("WinResultCanvas", result.transform);
            // The main script and Resultimage hold the same WinResultCanvas.
            main.m_WinResultCanvas = reels.m_winResultCanvas = winCanvas;
            Transform sound = winCanvas.transform;
            // This builds a chain of seven nested Frame objects with ReelSound inside the last
            // one, eight levels below WinResultCanvas; sound ends up as ReelSound, which gets the
            // AudioSource.
            for (int i = 0; i < 8; i++)
            {
                sound = Ui.Make(i < 7 ? "Frame" : "ReelSound", sound).transform;
            }
            sound.gameObject.AddComponent<AudioSource>();

            GameObject[] slots = new GameObject[3], elements = new GameObject[3], copies = new GameObject[3], anchors = new GameObject[3];
            // There are six digit columns: 0 to 2 for the slot elements and 3 to 5 for the
            // spinning copies, so slot k and its copy are texts[k] and texts[k + 3].
            Text[][] texts = new Text[6][];
            for (int k = 0; k < 3; k++)
            {
                slots[k] = Ui.Make("Slot" + (k + 1), winCanvas.transform);
                slots[k].AddComponent<Image>();
                elements[k] = Ui.Make("Element", slots[k].transform);
                copies[k] = Ui.Make("Reel" + (k + 1), winCanvas.transform);
                anchors[k] = Ui.Make("Anchor" + (k + 1), winCanvas.transform);
                texts[k] = Digits(elements[k].transform);
                texts[k + 3] = Digits(copies[k].transform);
            }
            // The AudioSource goes on Reel1's first child, Digit0, the first digit that Digits
            // made for that copy.
            copies[0].transform.GetChild(0).gameObject.AddComponent<AudioSource>();
            reels.slot1 = slots[0];
            reels.slot2 = slots[1];
            reels.slot3 = slots[2];
            reels.slot1Element = main.element1 = elements[0];
            reels.slot2Element = main.element2 = elements[1];
            reels.slot3Element = main.element3 = elements[2];
            reels.Duplicateslot1 = copies[0];
            reels.Duplicateslot2 = copies[1];
            reels.Duplicateslot3 = copies[2];
            main.toadjustanchorobj1 = anchors[0];
            main.toadjustanchorobj2 = anchors[1];
            main.toadjustanchorobj3 = anchors[2];
            main.text1 = texts[0];
            main.text2 = texts[1];
            main.text3 = texts[2];
            main.text4 = texts[3];
            main.text5 = texts[4];
            main.text6 = texts[5];
            // Only the copies get DoTween animations, one for each reel, stored as slot4Anim to
            // slot6Anim.
            main.slot4Anim = SlotAnimation(copies[0]);
            main.slot5Anim = SlotAnimation(copies[1]);
            main.slot6Anim = SlotAnimation(copies[2]);
            winCanvas.SetActive(false);

            GameObject trigger = Ui.Make("ReelTrigger", result.transform);
            // Unity's 2D physics needs a Rigidbody2D on at least one side of a contact for trigger
            // messages, so the collider gets one here.
            trigger.AddComponent<BoxCollider2D>();
            trigger.AddComponent<Rigidbody2D>();
            trigger.AddComponent<Triggercollider>().audio = trigger.AddComponent<AudioSource>();

            // The win stars: 32 that blink and a 33rd holding the amount.
            GameObject winImage = Ui.Make("WinImage", t);
            reels.m_WinimageAnim = winImage.AddComponent<Animator>();
            WinImageAnimScriptMatka stars = winImage.AddComponent<WinImageAnimScriptMatka>();
            stars.m_whiteImage = new Sprite();
            stars.m_RedImage = new Sprite();
            stars.m_starimage = Ui.Make("Stars", winImage.transform);
            // The Stars holder and all 33 stars start with their images disabled, and the win
            // image clip events below switch them.
            stars.m_starimage.AddComponent<Image>().enabled = false;
            for (int i = 0; i < 33; i++)
            {
                Ui.Make("Star" + i, stars.m_starimage.transform).AddComponent<Image>().enabled = false;
            }
            // GetChild(32) is the last star the loop made, Star32, which holds the Amount label.
            Ui.Label("Amount", stars.m_starimage.transform.GetChild(32), "");

            // On ResultAnim=1, the original slots are disabled at 0 s and the tweens start at
            // ReelSeconds, 0.5 s later.
            main.m_resultanim.AddEvent("ResultAnim=1", 0f, reels.DisableSlotOriginal);
            main.m_resultanim.AddEvent("ResultAnim=1", ReelSeconds, reels.DotweenPLAY);
            // EnableSlotOriginal is reached by name through SendMessage, which calls it on every
            // component of the Result object that defines it.
            main.m_resultanim.AddEvent("ResultAnim=2", CloseSeconds, () => reels.SendMessage("EnableSlotOriginal"));
            reels.m_WinimageAnim.AddEvent("WinImageanim=1", 0f, stars.Enablestar);
            reels.m_WinimageAnim.AddEvent("WinImageanim=2", CloseSeconds, stars.Disableestar);
        }

        /// <summary>
        /// Makes forty DigitN children under the reel, each holding one Text, and returns those
        /// texts in child order, so texts[i] sits under Digit i.
        /// </summary>
        static Text[] Digits(Transform reel)
        {
            Text[] texts = new Text[40];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = Ui.Label("Text", Ui.Make("Digit" + i, reel).transform, "");
            }
            return texts;
        }

        /// <summary>
        /// Adds a DoTweenAnimation and gives it a new, empty UnityEvent as OnComplete before
        /// returning it.
        /// </summary>
        static DoTweenAnimation SlotAnimation(GameObject reel)
        {
            DoTweenAnimation animation = reel.AddComponent<DoTweenAnimation>();
            animation.OnComplete = new UnityEvent();
            return animation;
        }

        // The info canvas (hidden until Info shows it): how to play, payout and rules, Close.
        static void BuildInfo(GameObject info, MatkaMainScript main)
        {
            // The info Canvas component starts disabled, and Build later also deactivates the
            // whole InfoWindow root.
            main.canvasInfo = info.AddComponent<Canvas>();
            main.canvasInfo.enabled = false;
            InfoWindowScript window = info.AddComponent<InfoWindowScript>();
            ToggleGroup group = info.AddComponent<ToggleGroup>();
            // HowToPlay is the only tab built on, so its panel alone starts active; all three
            // toggles share one group.
            window.toggleHowToPlay = InfoTab(info.transform, "HowToPlay", group, true, out window.objHowToPlay);
            window.togglePayout = InfoTab(info.transform, "Payout", group, false, out window.objPayout);
            window.toggleGameRules = InfoTab(info.transform, "GameRules", group, false, out window.objGameRules);
            // In m_navigateButtons, index 0 is Next and index 1 is Previous; neither gets a
            // listener here.
            window.m_navigateButtons = new Button[] { Ui.Button("Next", info.transform, ">"), Ui.Button("Previous", info.transform, "<") };
            Ui.Button("Close", info.transform, "Close", window.CloseInfoWindow);
        }

        /// <summary>
        /// Makes a toggle named name + "Toggle" and a sibling panel named name, passes the panel
        /// out and returns the toggle; the panel's starting active state follows the toggle's
        /// starting isOn.
        /// </summary>
        static Toggle InfoTab(Transform info, string name, ToggleGroup group, bool on, out GameObject panel)
        {
            GameObject go = Ui.Make(name + "Toggle", info);
            go.AddComponent<Image>();
            Toggle toggle = go.AddComponent<Toggle>();
            toggle.group = group;
            toggle.isOn = on;
            Ui.Label("Label", go.transform, name);
            panel = Ui.Make(name, info);
            panel.SetActive(on);
            return toggle;
        }

        static void BuildHistory(GameObject canvasHistory, MatkaMainScript main)
        {
            HistoryTalmetec history = canvasHistory.AddComponent<HistoryTalmetec>();
            // The history script lives on the history root, but its opening button is parented to
            // MatkaMainScript's object on the table canvas, so main must already exist.
            main.historyButton = Ui.Button("History", main.transform, "History", history.OpenHistory);
            GameObject window = Ui.Make("HistoryWindow", canvasHistory.transform);
            history.objHistory = window;
            // Each history page shows five records.
            history.recordesOn1Page = 5;
            // Two objects are named PanelHistoryList: this one under Panel, and the one under
            // Back/Panel that the row template goes into.
            Ui.Make("PanelHistoryList", Ui.Make("Panel", window.transform).transform);
            Ui.Make("Scrollbar", window.transform);
            Transform list = Ui.Make("PanelHistoryList", Ui.Make("Panel", Ui.Make("Back", window.transform).transform).transform).transform;
            history.page = Ui.Label("Page", window.transform, "");
            Ui.Button("Prev", window.transform, "<", history.prevpg);
            Ui.Button("Next", window.transform, ">", history.nextpg);
            Ui.Button("First", window.transform, "<<", history.homepg);
            Ui.Button("Last", window.transform, ">>", history.endpg);
            Ui.Button("Close", window.transform, "Close", history.CloseButtonClick);
            Ui.Label("TotalTotalBet", window.transform, "");
            Ui.Label("TotalTotalWin", window.transform, "");

            // The row template; its TotalBet and TotalWin open the transaction's detail.
            GameObject row = Ui.Make("HistoryElement", list);
            // One detail panel template and one detail row template are shared by both of the
            // row's detail buttons.
            GameObject detail = HistoryDetailPrefab();
            GameObject element = Ui.Prefab("HistoryDetailElement");
            element.AddComponent<Image>();
            Ui.Label("Bet", element.transform, "");
            Ui.Label("Amount", element.transform, "");
            foreach (string column in new[] { "OpeningBalance", "ClosingBalance", "PlayDraw", "TransactionID", "Date", "BalanceChange", "Result" })
            {
                Ui.Label(column, row.transform, "");
            }
            DetailButton(row.transform, "TotalBet", false, detail, element);
            DetailButton(row.transform, "TotalWin", true, detail, element);
            // The row is hidden because it is a template; the window is hidden until OpenHistory
            // runs.
            row.SetActive(false);
            window.SetActive(false);
        }

        /// <summary>
        /// Adds a labelled button to the row whose MatkaHistoryDetailScript opens the shared detail
        /// panel; totalWin is true only for the TotalWin button.
        /// </summary>
        static void DetailButton(Transform row, string name, bool totalWin, GameObject panel, GameObject element)
        {
            GameObject go = Ui.Make(name, row);
            MatkaHistoryDetailScript detail = go.AddComponent<MatkaHistoryDetailScript>();
            detail.m_totalWinOpen = totalWin;
            detail.historyDetailPrefab = panel;
            detail.historyDetailElementPrefab = element;
            go.AddComponent<Image>();
            go.AddComponent<Button>().onClick.AddListener(detail.OpenHistoryDetails);
            Ui.Label("Label", go.transform, "");
        }

        // Panel: Header (title, transaction id), Columns, Close, Scroll/Content for the bet rows.
        static GameObject HistoryDetailPrefab()
        {
            // The Close button's CloseScript sits on the detail template's root, so every copy
            // carries its own.
            GameObject detail = Ui.Prefab("HistoryDetail");
            Transform panel = Ui.Make("Panel", detail.transform).transform;
            Transform header = Ui.Make("Header", panel).transform;
            Ui.Label("Title", header, "");
            Ui.Label("TransactionId", header, "");
            Ui.Make("Columns", panel);
            Ui.Button("Close", panel, "Close", detail.AddComponent<CloseScript>().CloseButtonClick);
            Ui.Make("Content", Ui.Make("Scroll", panel).transform);
            return detail;
        }
    }
}
