using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "AndarBahar" (MenuScript.strLevelAB): the level selector, and the canvases it opens: the
    /// table (layout 2 of FileReader: ABCardSwapScript3 on "Main Camera", Winanimscript, bet spots
    /// with BetText and glow) with its chips, play scheme, cards and result strip, the auto play
    /// window, and "Canvas History" with its row template.
    /// </summary>
    public static class AndarBaharScene
    {
        /// <summary>
        /// The seconds the win clip "start" runs before its event calls Winanimscript.Pause.
        /// </summary>
        const float WinPauseSeconds = 1f;

        static readonly int[] ChipValues = { 1, 10, 50, 100, 500, 1000, 5000, 10000, 25000, 100000 };

        /// <summary>
        /// The bet spots: name as ABMainScript.CheckWin reads it, tag as ABMouseEventScript reads
        /// it, and the Inspector value Submit_Data sends for the kinds that send it (a single card
        /// sends 104 plus its rank): Andar 000 and Bahar 052, a suit 156 + (C, D, H, S), a colour
        /// 208 + (red, black), a range 260 + (A to 6, 8 to K); the server stand-in reads them so.
        /// </summary>
        public static readonly (string name, string tag, int value)[] Spots =
        {
            ("Andar", "AndarBahar", 0), ("Bahar", "AndarBahar", 52),
            ("club", "ThirteenGroup", 156), ("diamond", "ThirteenGroup", 157), ("Heart", "ThirteenGroup", 158), ("spade", "ThirteenGroup", 159),
            ("Red", "TwentySixGroup", 208), ("Black", "TwentySixGroup", 209),
            ("A to 6", "SixGroup", 260), ("8 to k", "SixGroup", 261),
            ("Ace", "Single", 0), ("2", "Single", 0), ("3", "Single", 0), ("4", "Single", 0), ("5", "Single", 0), ("6", "Single", 0),
            ("7", "Single", 0), ("8", "Single", 0), ("9", "Single", 0), ("10", "Single", 0), ("Jack", "Single", 0), ("Queen", "Single", 0), ("King", "Single", 0)
        };

        public static void Build()
        {
            ButtonsoundScript sound = Ui.Make("ButtonSound", null).AddComponent<ButtonsoundScript>();
            sound.gameObject.AddComponent<AudioSource>();

            // Child 1 of the selector is the draw type's image.
            ABLevelSelector selector = Ui.Make("LevelSelector", null).AddComponent<ABLevelSelector>();
            Transform s = selector.transform;
            Ui.Label("Title", s, "Andar Bahar");
            Ui.Make("DrawType", s).AddComponent<Image>();
            selector.arrSprite = Ui.Sprites(3);
            Ui.Label("RLSBalance", s, "");
            Ui.Levels(s, selector.BackToMenu, selector.PlayLevel1, selector.PlayLevel2, selector.PlayLevel3, selector.PlayLevel4, selector.PlayLevel5);

            GameObject canvas = Ui.Make("Canvas", null);
            GameObject canvasHistory = Ui.Make("Canvas History", null);
            selector.m_canvas = new GameObject[] { canvas, canvasHistory };
            BuildTable(canvas, canvasHistory);
            canvas.SetActive(false);
            canvasHistory.SetActive(false);
        }

        // The chip script starts before the main script (which calls its updatePanel), the cards
        // before the main script (whose ResultBar reads their sprites), the main script before
        // AutoSpinControler and HistoryTalmetec (which read mainScriptObj).
        static void BuildTable(GameObject canvas, GameObject canvasHistory)
        {
            Transform t = canvas.transform;
            ABChipScript chips = Ui.Make("Chips", t).AddComponent<ABChipScript>();
            chips.gameObject.AddComponent<ToggleGroup>();
            chips.chipContainer = chips.transform;
            chips.chips = new Toggle[ChipValues.Length];
            // Layout 2 never refreshes the play scheme (ABLevelSelector): its chips are the
            // scene's own toggles.
            ABPlaySchemeScript scheme = Ui.Make("PlaySchemePanel", t).AddComponent<ABPlaySchemeScript>();
            scheme.chipContainer = Ui.Make("SchemeChips", scheme.transform).transform;
            scheme.chips = new Toggle[ChipValues.Length];
            for (int i = 0; i < ChipValues.Length; i++)
            {
                string value = ChipValues[i].ToString();
                chips.chips[i] = ChipToggle(Ui.Prefab(value));
                chips.chips[i].gameObject.AddComponent<AudioSource>();
                chips.chips[i].gameObject.AddComponent<ABChipClickScript>();
                scheme.chips[i] = ChipToggle(Ui.Prefab(value));
                scheme.chips[i].gameObject.AddComponent<ABPlaySchemeChipClickScript>();
                Toggle own = ChipToggle(Ui.Make(value, scheme.chipContainer));
                own.isOn = true;
                own.gameObject.AddComponent<ABPlaySchemeChipClickScript>();
            }

            ABCardSwapScript3 cards = BuildCards(t);

            canvas.AddComponent<Canvas>();
            canvas.AddComponent<AudioSource>();
            canvas.AddComponent<AudioSource>();
            ABMainScript main = canvas.AddComponent<ABMainScript>();
            main.m_canvas = main.canvasmain = canvas.GetComponent<Canvas>();
            main.objServerTime = Ui.Label("ServerTime", t, "").gameObject;
            main.txtplayerid = Ui.Label("PlayerId", t, "");
            main.txttranid = Ui.Label("TranId", t, "");
            main.balanceText = Ui.Label("BalanceText", t, "");
            main.totalBetText = Ui.Label("TotalBetText", t, "");
            main.winText = Ui.Label("WinText", t, "");
            main.TableOverlay = Ui.Make("TableOverlay", t).AddComponent<Image>();
            main.TableOverlay.enabled = false;

            main.betButtons = Ui.Make("BetButtons", t);
            foreach ((string name, string tag, int value) in Spots)
            {
                Spot(main.betButtons, name, tag, value);
            }

            main.clearButton = Ui.Button("Clear", t, "Clear");
            main.undoButton = Ui.Button("Undo", t, "Undo", main.Undone);
            main.lastBetButton = Ui.Button("LastBet", t, "Repeat");
            main.m_doubleUp = Ui.Button("DoubleUp", t, "Double");
            main.deleteBetToggle = Ui.Make("Delete", t).AddComponent<Toggle>();
            main.objPlay = Ui.Make("Play", t);
            main.spinButton = Ui.Button("Spin", main.objPlay.transform, "Spin", main.OnClickSpinHandler);
            main.objCountdownTimer = Ui.Make("Countdown", t);
            ABCountDownScript countDown = canvas.AddComponent<ABCountDownScript>();
            countDown.countDownText = main.objCountdownTimer.AddComponent<Text>();
            countDown.lastchance = Ui.Label("LastChance", t, "Last chance").gameObject;
            countDown.lastchance.SetActive(false);
            countDown.Nomorebets = Ui.Label("NoMoreBets", t, "No more bets").gameObject;
            countDown.Nomorebets.SetActive(false);
            main.homeButton = Ui.Button("Home", t, "Home");
            main.infoButton = Ui.Button("Info", t, "Info");
            main.objInfoWindow = Ui.Make("InfoWindow", t);
            main.objInfo = Ui.Make("Pays", main.objInfoWindow.transform);
            foreach (string pay in new[] { "FirstCard", "AndarBahar", "Range", "Suit", "Colour", "Card" })
            {
                Ui.Label(pay, main.objInfo.transform, "");
            }
            main.infoCloseButton = Ui.Button("Close", main.objInfoWindow.transform, "Close");
            main.objInfoWindow.SetActive(false);

            // A placed chip: child 0 the win mark, its image, amount and delete overlay.
            main.chips = new GameObject[ChipValues.Length];
            for (int i = 0; i < ChipValues.Length; i++)
            {
                GameObject chip = Ui.Prefab("Chip" + ChipValues[i]);
                chip.tag = "Chip";
                Ui.Make("WinMark", chip.transform).AddComponent<Image>().gameObject.SetActive(false);
                Ui.Make("ChipImage", chip.transform).AddComponent<Image>().sprite = new Sprite();
                Ui.Label("Amount", chip.transform, "");
                Ui.Make("Overlay", chip.transform).SetActive(false);
                main.chips[i] = chip;
            }

            main.objWinner = Ui.Make("Winner", t);
            main.objWinner.AddComponent<Image>();
            main.winnerSprite = Ui.Sprites(2);
            main.ASprite = new Sprite();
            main.BSprite = new Sprite();
            main.winandarcard = new Sprite();
            main.winbaharcard = new Sprite();

            // The result strip keeps one fixed child; each result is a copy of the element: child
            // 0 the card with the side's badge as its child, child 1 the stand.
            main.objResultPanel = Ui.Make("ResultPanel", t);
            Ui.Label("Title", main.objResultPanel.transform, "Results");
            main.objResultElement = Ui.Prefab("ResultElement");
            Transform card = Ui.Make("Card", main.objResultElement.transform).transform;
            card.gameObject.AddComponent<Image>();
            Ui.Make("Side", card).AddComponent<Image>();
            Ui.Make("Stand", main.objResultElement.transform).AddComponent<Image>();
            main.letestbet = Ui.Label("Latest", t, "Latest").gameObject;

            // The win clip "start" stops at its pause event, which counts the win up.
            GameObject win = Ui.Make("WinAnimation", t);
            Winanimscript winAnim = win.AddComponent<Winanimscript>();
            winAnim.winanimator = win.AddComponent<Animator>();
            winAnim.Wintxtcount = Ui.Label("WinCount", win.transform, "");
            winAnim.winanimator.AddEvent("start", WinPauseSeconds, winAnim.Pause);

            AutoSpinControler auto = Ui.AutoPlay(t);
            main.autoButton = auto.auto;
            main.autoInputField = auto.count;

            cards.doubleBet = main.m_doubleUp;
            BuildHistory(canvasHistory, main);
        }

        // "Main Camera" deals: the deck, the moving card, the house slot and two slots a side,
        // and the three card images the cards end on (each at its first slot).
        static ABCardSwapScript3 BuildCards(Transform t)
        {
            GameObject camera = Ui.Make("Main Camera", null);
            camera.AddComponent<Camera>();
            for (int i = 0; i < 3; i++)
            {
                camera.AddComponent<AudioSource>();
            }
            ABCardSwapScript3 cards = camera.AddComponent<ABCardSwapScript3>();
            Transform table = Ui.Make("Cards", t).transform;
            cards.blankCard = cards.backCard = new Sprite();
            cards.FixCard = Place(table, "Deck", 0f, 0f).transform;
            cards.swapCard = Place(table, "SwapCard", 0f, 0f).transform;
            cards.swapCard.gameObject.AddComponent<Image>();
            cards.winCardTemp = Place(table, "HouseSlot", 0f, 300f).transform;
            cards.wincard = Place(table, "HouseCard", 0f, 300f).AddComponent<Image>();
            cards.andarCardtemp = new[] { Place(table, "AndarSlot1", -300f, 200f).transform, Place(table, "AndarSlot2", -300f, 100f).transform };
            cards.andarCard = Place(table, "AndarCard", -300f, 200f).AddComponent<Image>();
            cards.baharCardTemp = new[] { Place(table, "BaharSlot1", 300f, 200f).transform, Place(table, "BaharSlot2", 300f, 100f).transform };
            cards.baharCard = Place(table, "BaharCard", 300f, 200f).AddComponent<Image>();
            cards.housecardbox = Ui.Label("HouseBox", table, "House card").gameObject;
            cards.housecardbox.SetActive(false);
            cards.Abbox = Ui.Label("ABBox", table, "Andar Bahar").gameObject;
            cards.Abbox.SetActive(false);
            return cards;
        }

        static GameObject Place(Transform parent, string name, float x, float y)
        {
            GameObject go = Ui.Make(name, parent);
            go.transform.position = new Vector3(x, y, 0f);
            return go;
        }

        static void BuildHistory(GameObject canvasHistory, ABMainScript main)
        {
            HistoryTalmetec history = canvasHistory.AddComponent<HistoryTalmetec>();
            main.historyButton = Ui.Button("History", main.transform, "History", history.OpenHistory);
            GameObject window = Ui.Make("HistoryWindow", canvasHistory.transform);
            history.objHistory = window;
            history.recordesOn1Page = 5;
            Transform list = Ui.Make("PanelHistoryList", Ui.Make("Panel", window.transform).transform).transform;
            Ui.Make("Scrollbar", window.transform);
            history.page = Ui.Label("Page", window.transform, "");
            Ui.Button("Close", window.transform, "Close", history.CloseButtonClick);
            Ui.Label("TotalTotalBet", window.transform, "");
            Ui.Label("TotalTotalWin", window.transform, "");

            // The row template (layout 2); its TotalBet and TotalWin open the transaction's detail.
            GameObject row = Ui.Make("HistoryElement", list);
            GameObject detail = Ui.HistoryDetailPrefab();
            GameObject element = Ui.Prefab("HistoryDetailElement");
            element.AddComponent<Image>();
            Ui.Label("Bet", element.transform, "");
            Ui.Label("Amount", element.transform, "");
            Ui.Label("PlayDraw", row.transform, "");
            Ui.Label("TransactionID", row.transform, "");
            DetailButton(row.transform, "TotalBet", false, detail, element);
            DetailButton(row.transform, "TotalWin", true, detail, element);
            row.SetActive(false);
            window.SetActive(false);
        }

        static void DetailButton(Transform row, string name, bool totalWin, GameObject panel, GameObject element)
        {
            GameObject go = Ui.Make(name, row);
            ABHistoryDetailScript detail = go.AddComponent<ABHistoryDetailScript>();
            detail.boolWinTrans = totalWin;
            detail.objHistoryPopUp = panel;
            detail.objHistoryPopUpElement = element;
            go.AddComponent<Image>();
            go.AddComponent<Button>().onClick.AddListener(detail.OpenHistoryDetails);
            Ui.Label("Label", go.transform, "");
        }

        // A spot of layout 2: its stake's text and its glow as children; chips move at the
        // Inspector's speeds.
        static void Spot(GameObject betButtons, string name, string tag, int value)
        {
            GameObject go = Ui.Make(name, betButtons.transform);
            go.tag = tag;
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            go.AddComponent<AudioSource>();
            ABMouseEventScript spot = go.AddComponent<ABMouseEventScript>();
            spot.value = value;
            spot.m_winspeed = spot.m_looseSpeed = 3000f;
            Ui.Label("BetText", go.transform, "");
            Ui.Make("glow", go.transform).SetActive(false);
        }

        // A chip toggle, named by its value as the chip scripts parse it.
        static Toggle ChipToggle(GameObject go)
        {
            go.AddComponent<Image>();
            Toggle toggle = go.AddComponent<Toggle>();
            Ui.Label("Label", go.transform, go.name);
            return toggle;
        }
    }
}
