/*
 * Builds the three-dice game's scene in code. Build makes the button-sound object, the level
 * selector and two root canvases, which the selector holds in m_canvas. It fills them through
 * BuildTable and then BuildHistory, and leaves both canvases inactive. BuildTable wires
 * ThreeDiceMainScript to its labels, buttons, bet spots, dice animator, chip and result prefabs
 * and auto play window, then hands the main script to BuildHistory. BuildHistory adds the paging
 * history window and a row template whose two detail cells come from DetailButton, and Spot gives
 * each bet spot its tag and value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "ThreeDice" (MenuScript.strLevel3Dice): the level selector, and the canvases it opens: the
    /// table with its bet spots, chips, play scheme, dice and result bar, the auto play window,
    /// and the history canvas with its row template.
    /// </summary>
    public static class ThreeDiceScene
    {
        /// <summary>
        /// The seconds the dice clip "Throw" runs before its end event calls AnimationEnd.
        /// </summary>
        const float ThrowSeconds = 3f;

        /// <summary>
        /// One chip denomination per entry. BuildTable sizes the table toggles, scheme toggles and
        /// chip prefabs from this length, so the three arrays stay index-aligned: index 3 is the
        /// 100 chip in all three, and its prefab is named "Chip100".
        /// </summary>
        static readonly int[] ChipValues = { 1, 10, 50, 100, 500, 1000, 5000, 10000, 25000, 100000 };
        /// <summary>
        /// Indexed by face minus one, so face 4 gives the AnyOne spot the name "FOUR".
        /// </summary>
        static readonly string[] Faces = { "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX" };
        /// <summary>
        /// The order sets the SMEO values: SMALL gets 649, BIG 650, ODD 651 and EVEN 652.
        /// </summary>
        static readonly string[] SmallBigOddEven = { "SMALL", "BIG", "ODD", "EVEN" };

        /// <summary>
        /// The two canvases are deactivated only after BuildTable has filled them. The selector's
        /// m_canvas lists the table canvas first and the history canvas second.
        /// </summary>
        public static void Build()
        {
            // The button sound object gets its own AudioSource next to ButtonsoundScript.
            ButtonsoundScript sound = Ui.Make("ButtonSound", null).AddComponent<ButtonsoundScript>();
            sound.gameObject.AddComponent<AudioSource>();

            TDLevelSelector selector = Ui.Make("LevelSelector", null).AddComponent<TDLevelSelector>();
            Transform s = selector.transform;
            Ui.Make("DrawType", Ui.Make("Header", s).transform).AddComponent<Image>();
            selector.arrSprite = Ui.Sprites(3);
            Ui.Label("LSBalance", s, "");
            // The selector's back handler and its five level handlers are passed to Ui.Levels in
            // this order.
            Ui.Levels(s, selector.BackToMenu, selector.PlayLevel1, selector.PlayLevel2, selector.PlayLevel3, selector.PlayLevel4, selector.PlayLevel5);

            GameObject canvas = Ui.Make("Canvas", null);
            GameObject canvasHistory = Ui.Make("CanvasHistory", null);
            selector.m_canvas = new GameObject[] { canvas, canvasHistory };
            BuildTable(canvas, canvasHistory);
            canvas.SetActive(false);
            canvasHistory.SetActive(false);
        }

        // ThreeDiceChipScript starts before the main script (which calls its updatePanel), the
        // main script before AutoSpinControler and HistoryTalmetec (which read mainScript).
        static void BuildTable(GameObject canvas, GameObject canvasHistory)
        {
            // Every table control hangs under t. The History button is placed under main's
            // transform in BuildHistory, and main sits on this same canvas, so it ends up here as
            // well.
            Transform t = canvas.transform;
            ThreeDiceChipScript chips = Ui.Make("Chips", t).AddComponent<ThreeDiceChipScript>();
            chips.gameObject.AddComponent<ToggleGroup>();
            chips.chipContainer = chips.transform;
            // Both chip arrays are sized from ChipValues, so the loop below fills every slot.
            chips.chips = new Toggle[ChipValues.Length];
            TDPlaySchemeScript scheme = Ui.Make("PlaySchemePanel", t).AddComponent<TDPlaySchemeScript>();
            scheme.chipContainer = Ui.Make("SchemeChips", scheme.transform).transform;
            scheme.chips = new Toggle[ChipValues.Length];
            // Each value gets two separate toggles, both labelled with the value as text, for
            // example "25000". The table toggle gets an AudioSource and ThreeDiceChipClickScript;
            // the play scheme toggle gets TDPlaySchemeChipClickScript.
            for (int i = 0; i < ChipValues.Length; i++)
            {
                chips.chips[i] = Ui.ChipToggle(ChipValues[i].ToString());
                chips.chips[i].gameObject.AddComponent<AudioSource>();
                chips.chips[i].gameObject.AddComponent<ThreeDiceChipClickScript>();
                scheme.chips[i] = Ui.ChipToggle(ChipValues[i].ToString());
                scheme.chips[i].gameObject.AddComponent<TDPlaySchemeChipClickScript>();
            }

            // The Canvas, the AudioSource and then the main script are added after the chips
            // object. The Canvas is then fetched back to fill m_canvas.
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<AudioSource>();
            ThreeDiceMainScript main = canvas.AddComponent<ThreeDiceMainScript>();
            main.m_canvas = canvas.GetComponent<Canvas>();
            main.objServerTime = Ui.Label("ServerTime", t, "").gameObject;
            main.txtplayerid = Ui.Label("PlayerId", t, "");
            main.txttranid = Ui.Label("TranId", t, "");
            main.m_min = Ui.Label("Min", t, "");
            main.m_max = Ui.Label("Max", t, "");
            main.balanceText = Ui.Label("BalanceText", t, "");
            main.totalBetText = Ui.Label("TotalBetText", t, "");
            main.totalWinText = Ui.Label("TotalWinText", t, "");
            main.tableOverlay = Ui.Make("TableOverlay", t).AddComponent<Image>();
            // The table overlay image starts disabled.
            main.tableOverlay.enabled = false;

            // The bet spots, direct children of BetButtons, tagged by kind and named as CheckWin
            // reads them. Submit_Data adds value (a face, pair, or total) to the kind's offset, a
            // multiple of 216; any trio's and small, big, odd and even's values are whole numbers
            // in the two blocks of 216 left free (433, 649-652), as the server stand-in reads them.
            main.betButtons = Ui.Make("BetButtons", t);
            // For each face f the loop adds three spots, all with value f. For f = 2 they are
            // "TWO" (AnyOne), "2-2" (ParDouble) and "2-2-2" (ParTrio).
            for (int f = 1; f <= 6; f++)
            {
                Spot(main.betButtons, Faces[f - 1], "AnyOne", f);
                Spot(main.betButtons, f + "-" + f, "ParDouble", f);
                Spot(main.betButtons, f + "-" + f + "-" + f, "ParTrio", f);
            }
            // pair counts the 15 unordered pairs of different faces, so the values run from 1 to
            // 15: 1-2 gets 1, 1-6 gets 5, 2-3 gets 6 and 5-6 gets 15.
            int pair = 0;
            for (int a = 1; a <= 6; a++)
            {
                for (int b = a + 1; b <= 6; b++)
                {
                    Spot(main.betButtons, a + "-" + b, "AnyDouble", ++pair);
                }
            }
            for (int k = 0; k < SmallBigOddEven.Length; k++)
            {
                Spot(main.betButtons, SmallBigOddEven[k], "SMEO", 649 + k);
            }
            Spot(main.betButtons, "123456", "AnyTrio", 433);
            // Totals 4 through 17 get one spot each, 14 in all, each named and valued by its
            // total; 3 and 18 get no spot.
            for (int total = 4; total <= 17; total++)
            {
                Spot(main.betButtons, total.ToString(), "Total", total);
            }

            // Clear, Undo, Repeat and Double get no click handler from these calls; Home is given
            // main.BackToMenu.
            main.clearButton = Ui.Button("Clear", t, "Clear");
            main.undoButton = Ui.Button("Undo", t, "Undo");
            main.lastBetButton = Ui.Button("LastBet", t, "Repeat");
            main.m_doubleUp = Ui.Button("DoubleUp", t, "Double");
            main.deleteBetToggle = Ui.Make("Delete", t).AddComponent<Toggle>();
            main.objPlay = Ui.Make("Play", t);
            main.spinButton = Ui.Button("Spin", main.objPlay.transform, "Spin");
            main.objCountdownTimer = Ui.Make("Countdown", t);
            // The countdown script sits on the canvas, but its Text goes on the Countdown object,
            // which main also holds as objCountdownTimer.
            TDCountDownScript countDown = canvas.AddComponent<TDCountDownScript>();
            countDown.countDownText = main.objCountdownTimer.AddComponent<Text>();
            main.homeButton = Ui.Button("Home", t, "Home", main.BackToMenu);
            main.infoButton = Ui.Button("Info", t, "Info");
            main.m_cnsInformation = Ui.Make("InfoWindow", t);
            // The info window's Close button calls the CloseScript added to the window itself, and
            // the window starts hidden.
            Ui.Button("Close", main.m_cnsInformation.transform, "Close", main.m_cnsInformation.AddComponent<CloseScript>().CloseButtonClick);
            main.m_cnsInformation.SetActive(false);

            // One chip prefab per ChipValues entry, named "Chip" plus the value. Each has a
            // ChipImage, an Amount label and an inactive Overlay.
            main.chipPrefabs = new GameObject[ChipValues.Length];
            for (int i = 0; i < ChipValues.Length; i++)
            {
                GameObject chip = Ui.Prefab("Chip" + ChipValues[i]);
                Ui.Make("ChipImage", chip.transform).AddComponent<Image>().sprite = new Sprite();
                Ui.Label("Amount", chip.transform, "");
                Ui.Make("Overlay", chip.transform).SetActive(false);
                main.chipPrefabs[i] = chip;
            }
            Ui.Make("CoinInstancesContainer", t);
            // The loss anchor is placed at world position (0, 400, 0) and the win anchor at (-400,
            // -400, 0).
            main.m_upObj = Ui.Make("LossAnchor", t);
            main.m_upObj.transform.position = new Vector3(0f, 400f, 0f);
            main.m_downObj = Ui.Make("WinAnchor", t);
            main.m_downObj.transform.position = new Vector3(-400f, -400f, 0f);

            // The dice: the clip "Throw" calls PlayAudio while rolling and AnimationEnd at its end.
            GameObject dice = Ui.Make("Dice", t);
            // The Animator goes on the Dice object. The two events on "Throw" are passed the times
            // 0.5 and ThrowSeconds, so PlayAudio comes 2.5 seconds before AnimationEnd.
            main.diceAnimator = dice.AddComponent<Animator>();
            DiceAnimationScript diceScript = dice.AddComponent<DiceAnimationScript>();
            main.diceAnimator.AddEvent("Throw", 0.5f, diceScript.PlayAudio);
            main.diceAnimator.AddEvent("Throw", ThrowSeconds, diceScript.AnimationEnd);
            // One MeshRenderer per die, on the objects Die1 to Die3.
            main.dice = new MeshRenderer[3];
            for (int i = 0; i < 3; i++)
            {
                main.dice[i] = Ui.Make("Die" + (i + 1), dice.transform).AddComponent<MeshRenderer>();
            }
            // dieMaterials and resultSprites both get 18 entries.
            main.dieMaterials = new Material[18];
            for (int i = 0; i < 18; i++)
            {
                main.dieMaterials[i] = new Material();
            }
            main.resultSprites = Ui.Sprites(18);

            // The result bar keeps one fixed child; each result is a copy of the element: three
            // dice images and their sum.
            main.objResultPanel = Ui.Make("ResultPanel", t);
            Ui.Label("Title", main.objResultPanel.transform, "Results");
            // Each result copy shows the parts of this element: the image children Dice1 to Dice3
            // and a Sum label.
            main.objResultElement = Ui.Prefab("ResultElement");
            for (int i = 1; i <= 3; i++)
            {
                Ui.Make("Dice" + i, main.objResultElement.transform).AddComponent<Image>();
            }
            Ui.Label("Sum", main.objResultElement.transform, "");

            // The auto play control and its count field are copied onto main's autoButton and
            // autoInputfield.
            AutoSpinControler auto = Ui.AutoPlay(t);
            main.autoButton = auto.auto;
            main.autoInputfield = auto.count;

            // BuildHistory runs last, so its HistoryTalmetec is added after main. It is given main
            // so the History button can be placed on the table canvas.
            BuildHistory(canvasHistory, main);
        }

        /// <summary>
        /// Canvas History gets HistoryTalmetec with five records per page. The window's paging
        /// buttons call prevpg, nextpg, homepg and endpg, and its Close button calls
        /// CloseButtonClick.
        /// </summary>
        static void BuildHistory(GameObject canvasHistory, ThreeDiceMainScript main)
        {
            HistoryTalmetec history = canvasHistory.AddComponent<HistoryTalmetec>();
            main.historyButton = Ui.Button("History", main.transform, "History", history.OpenHistory);
            GameObject window = Ui.Make("HistoryWindow", canvasHistory.transform);
            history.objHistory = window;
            history.recordesOn1Page = 5;
            // Two PanelHistoryList objects are made: one under Panel and one under Back/Panel.
            // Only the second is kept as list, the parent of the row template.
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
            // One detail prefab and one detail element are shared by both detail cells of the row.
            GameObject detail = Ui.HistoryDetailPrefab();
            GameObject element = Ui.Prefab("HistoryDetailElement");
            element.AddComponent<Image>();
            Ui.Label("Bet", element.transform, "");
            Ui.Label("Amount", element.transform, "");
            // These six columns of the row are plain labels, each named after its column.
            foreach (string column in new[] { "OpeningBalance", "ClosingBalance", "PlayDraw", "TransactionID", "Date", "BalanceChange" })
            {
                Ui.Label(column, row.transform, "");
            }
            DetailButton(row.transform, "TotalBet", false, detail, element);
            DetailButton(row.transform, "TotalWin", true, detail, element);
            // Result/Result Panel holds the images "Dice 1" to "Dice 3", named with a space unlike
            // the result bar's "Dice1", plus a Text label.
            Transform dice = Ui.Make("Result Panel", Ui.Make("Result", row.transform).transform).transform;
            for (int i = 1; i <= 3; i++)
            {
                Ui.Make("Dice " + i, dice).AddComponent<Image>();
            }
            Ui.Label("Text", dice, "");
            // The row template and the window both start inactive.
            row.SetActive(false);
            window.SetActive(false);
        }

        /// <summary>
        /// Builds one clickable cell of the history row. Its DiceHistoryDetailScript gets the
        /// shared panel and element, and m_totalWinOpen is true only for TotalWin. The Button's
        /// click calls OpenHistoryDetails.
        /// </summary>
        static void DetailButton(Transform row, string name, bool totalWin, GameObject panel, GameObject element)
        {
            GameObject go = Ui.Make(name, row);
            DiceHistoryDetailScript detail = go.AddComponent<DiceHistoryDetailScript>();
            detail.m_totalWinOpen = totalWin;
            detail.m_historyDetail = panel;
            detail.m_historyDetailElement = element;
            go.AddComponent<Image>();
            go.AddComponent<Button>().onClick.AddListener(detail.OpenHistoryDetails);
            Ui.Label("Label", go.transform, "");
        }

        /// <summary>
        /// Each bet spot is a child of BetButtons with an Image, a Button, an AudioSource and a
        /// ThreeDiceButtonMouseEvent that carries value. Its Button gets no listener here, and its
        /// tag is the kind name passed in.
        /// </summary>
        static void Spot(GameObject betButtons, string name, string tag, int value)
        {
            GameObject go = Ui.Make(name, betButtons.transform);
            go.tag = tag;
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            go.AddComponent<AudioSource>();
            go.AddComponent<ThreeDiceButtonMouseEvent>().value = value;
        }
    }
}
