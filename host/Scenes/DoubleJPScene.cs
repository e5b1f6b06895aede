/*
 * Builds the DoubleJP scene in code: a main canvas holding the sound, zoom, wheel, number tables,
 * buttons, chips and labels, plus a separate root canvas for history. Build creates the sound,
 * zoom, wheel and history components first, then adds DoubleMainSCript and fills its fields with
 * the objects it made. BuildHistory is called last; it shares one set of toggles and panels among
 * DoubleHistoryClick, DoubleJPinfoScript and the main script. The helpers each build a group of
 * objects and return or wire it: Cells for a number table, DetailPrefab for the popup, TableClear
 * for a clear button and WheelTexts for a wheel's labels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "DoubleJP" (MenuScript.strLevelDoubleJP): the table canvas with DoubleMainSCript, its three
    /// number tables (the pairs 00-99 and the first and second digits), the row and column buttons,
    /// chips, controls, result list and jackpot wheel, the auto play window, and "Canvas History"
    /// with the history, payout and rules panels.
    /// </summary>
    public static class DoubleJPScene
    {
        /// <summary>
        /// The seconds the wheel clip "Play" runs before its end calls WheelStop.
        /// </summary>
        const float SpinSeconds = 3f;

        /// <summary>
        /// Nine chip names. Each becomes a child of "Chips" with Image, Toggle and AudioSource
        /// added before DoubleJPChipsToggleScript, so those components already exist when the
        /// script is attached.
        /// </summary>
        static readonly string[] Chips = { "Chip1", "Chip5", "Chip10", "Chip20", "Chip50", "Chip100", "Chip500", "Chip1k", "Chip5k" };

        // The sound, zoom, wheel and history scripts start before the main script, which reads them.
        public static void Build()
        {
            GameObject canvas = Ui.Make("Canvas", null);
            Transform t = canvas.transform;
            DoubleChanceSound sound = Ui.Make("Sound", t).AddComponent<DoubleChanceSound>();
            sound.gameObject.AddComponent<AudioSource>();
            GameObject table = Ui.Make("NumberTable", t);
            NumberTableZoom zoom = table.AddComponent<NumberTableZoom>();
            zoom.TableAnim = table.AddComponent<Animator>();

            GameObject wheelObject = Ui.Make("JackPotWheel", t);
            wheelObject.AddComponent<AudioSource>();
            DoubleJPWheelRotationScript wheel = wheelObject.AddComponent<DoubleJPWheelRotationScript>();
            wheel.WheelAnimator = wheelObject.AddComponent<Animator>();
            // The event is registered through wheel.WheelAnimator, so the Animator has to be
            // assigned on the line above first.
            wheel.WheelAnimator.AddEvent("Play", SpinSeconds, wheel.WheelStop);
            wheel.wheel1 = Ui.Make("Wheel1", wheelObject.transform);
            wheel.wheel2 = Ui.Make("Wheel2", wheelObject.transform);
            wheel.wheel1Text = WheelTexts(wheel.wheel1.transform);
            wheel.wheel2Text = WheelTexts(wheel.wheel2.transform);
            GameObject jackpot = Ui.Make("Jackpot", wheelObject.transform);
            wheel.DoubleJackpotAnimator = jackpot.AddComponent<Animator>();
            wheel.sphere = jackpot.AddComponent<MeshRenderer>();
            // The array gets ten slots, and the loop fills each one with a new Material so that no
            // element is left null.
            wheel.sphreMaterial = new Material[10];
            for (int i = 0; i < wheel.sphreMaterial.Length; i++)
                wheel.sphreMaterial[i] = new Material();

            // Made with a null parent, so it is a root object beside "Canvas" rather than inside
            // it. Its DoubleHistoryClick is added here, before the main script.
            GameObject canvasHistory = Ui.Make("Canvas History", null);
            DoubleHistoryClick history = canvasHistory.AddComponent<DoubleHistoryClick>();

            canvas.AddComponent<Canvas>();
            // Every field of main is set after this AddComponent call, on the already attached
            // script.
            DoubleMainSCript main = canvas.AddComponent<DoubleMainSCript>();
            main.wheelRotationScript = wheel;
            main.JackPotWheel = wheelObject;
            main.PressedbtnColor = Color.green;
            main.ReleasebtnColor = Color.white;
            // Cells builds one container per table: 100 cells tagged "DoubleIn" for the pairs and
            // 10 each for the first and second digits. For example, pair 42 sits in DoubleTable as
            // "Cell42".
            main.DoubleNumberContainer = Cells(table.transform, "DoubleTable", 100, "DoubleIn");
            main.FsingleNumberContainer = Cells(table.transform, "FirstTable", 10, "FsingleIn");
            main.SsingleNumberContainer = Cells(table.transform, "SecondTable", 10, "SsingleIn");
            Transform rows = Ui.Make("Rows", t).transform, columns = Ui.Make("Columns", t).transform;
            // Ten rows and ten columns share names "0" to "9" but sit under different parents. For
            // example, i = 3 gives "Row 3" with DoubleJPHorizontalBetbutton and "Column 3" with
            // DoubleJPVerticalBetbutton.
            for (int i = 0; i < 10; i++)
            {
                Ui.Button(i.ToString(), rows, "Row " + i).gameObject.AddComponent<DoubleJPHorizontalBetbutton>();
                Ui.Button(i.ToString(), columns, "Column " + i).gameObject.AddComponent<DoubleJPVerticalBetbutton>();
            }
            Ui.Button("+", t, "+", main.plus);
            Ui.Button("-", t, "-", main.minus);
            Ui.Button("ZoomOn", t, "Zoom in", zoom.ZoomTrue);
            Ui.Button("ZoomOff", t, "Zoom out", zoom.ZoomFalse);
            Transform chips = Ui.Make("Chips", t).transform;
            foreach (string chip in Chips)
            {
                GameObject go = Ui.Make(chip, chips);
                go.AddComponent<Image>();
                go.AddComponent<Toggle>();
                go.AddComponent<AudioSource>();
                go.AddComponent<DoubleJPChipsToggleScript>();
            }

            main.balanceText = Ui.Label("Balance", t, "");
            main.totalPlayText = Ui.Label("TotalBet", t, "");
            main.totalWinText = Ui.Label("TotalWin", t, "");
            main.txttranid = Ui.Label("TranId", t, "");
            main.playerId = Ui.Label("PlayerId", t, "");
            main.ServerdateandTime = Ui.Label("ServerTime", t, "");
            main.objPlay = Ui.Button("Play", t, "Play", main.Play).gameObject;
            main.clearButton = Ui.Button("Clear", t, "Clear", main.ClearBets).gameObject;
            main.undobutton = Ui.Button("Undo", t, "Undo", main.Undone).gameObject;
            main.lastBetButton = Ui.Button("LastBet", t, "Repeat", main.OnClickLastBet).gameObject;
            main.doubleUpButton = Ui.Button("DoubleUp", t, "Double", main.DoubleBet).gameObject;
            main.hisotryButton = Ui.Button("History", t, "History", main.hisotry).gameObject;
            main.Exitbutton = Ui.Button("Exit", t, "Exit", main.ExitToMenu).gameObject;
            // One clear button per table, each passing itself to the matching reset method on
            // main.
            TableClear(t, "ClearDouble", main.DoubleBetReset);
            TableClear(t, "ClearFirst", main.FsingleBetReset);
            TableClear(t, "ClearSecond", main.SsingleBetReset);
            main.m_screenBlock = Ui.Make("ScreenBlock", t);
            main.WinPopup = Ui.Make("WinPopup", t);
            Ui.Label("Label", main.WinPopup.transform, "You Win");
            // The popup is hidden only after its "You Win" label has been added under it.
            main.WinPopup.SetActive(false);
            main.WheelWinimg = Ui.Make("WheelWin", t);
            main.WheelWinimg.AddComponent<Image>();
            Ui.Make("Image", main.WheelWinimg.transform).AddComponent<Image>();
            Ui.Label("First", main.WheelWinimg.transform, "");
            Ui.Label("Second", main.WheelWinimg.transform, "");
            main.objCountdownTimer = Ui.Make("Countdown", t);
            Ui.Label("Text", main.objCountdownTimer.transform, "");

            // The result list keeps one fixed child; each result is a copy of the element: the pair,
            // its two digits and the jackpot.
            main.objresultlistParent = Ui.Make("ResultList", t);
            Ui.Label("Title", main.objresultlistParent.transform, "Results");
            main.ObjResult = Ui.Prefab("ResultElement");
            // The template gets four labels in this order: Pair, First, Second, Jackpot.
            foreach (string column in new[] { "Pair", "First", "Second", "Jackpot" })
                Ui.Label(column, main.ObjResult.transform, "");

            // The auto play window is built under the main canvas.
            Ui.AutoPlay(t);

            // Runs last because it assigns historyCanvas, HistoryPanel, Parent, Prefab and the
            // count labels on the main script added above.
            BuildHistory(canvasHistory, history, main);
        }

        // The history canvas: the history, payout and rules tabs (DoubleJPinfoScript), the history
        // panel with its pages and row template, and the detail popup that opens under it.
        static void BuildHistory(GameObject canvasHistory, DoubleHistoryClick history, DoubleMainSCript main)
        {
            Transform h = canvasHistory.transform;
            main.historyCanvas = canvasHistory.AddComponent<Canvas>();
            // The history canvas starts disabled, so none of its panels are drawn until
            // historyCanvas is enabled.
            main.historyCanvas.enabled = false;
            DoubleJPinfoScript info = canvasHistory.AddComponent<DoubleJPinfoScript>();
            // Five history rows per page.
            history.recordesOn1Page = 5;
            // The chained assignments hand the same Toggle to both history and info; the three
            // panels below are shared the same way.
            history.historyToggle = info.toggleHistory = Ui.Make("HistoryTab", h).AddComponent<Toggle>();
            history.PlayoutToggle = info.togglePayout = Ui.Make("PayoutTab", h).AddComponent<Toggle>();
            history.RuleToggle = info.toggleGameRules = Ui.Make("RulesTab", h).AddComponent<Toggle>();
            // One HistoryPanel object is referenced by main.HistoryPanel, history.HistoryPlanel,
            // history.objHistory (next line) and info.ObjHistory.
            main.HistoryPanel = history.HistoryPlanel = info.ObjHistory = Ui.Make("HistoryPanel", h);
            history.objHistory = main.HistoryPanel;
            history.PLayoutPAanel = info.objPayout = Ui.Make("PayoutPanel", h);
            history.RulePanel = info.objGameRules = Ui.Make("RulesPanel", h);
            Transform panel = main.HistoryPanel.transform;
            // The "Rows" object under the panel serves as both main.Parent and
            // history.HistoryParent.
            main.Parent = history.HistoryParent = Ui.Make("Rows", panel);
            info.m_navText = history.page = Ui.Label("Page", panel, "");
            // m_navigateButtons holds the buttons by index: 0 Prev, 1 Next, 2 First, 3 Last. Each
            // is bound to the matching paging method on history.
            info.m_navigateButtons = new GameObject[]
            {
                Ui.Button("Prev", panel, "<", history.prevpg).gameObject,
                Ui.Button("Next", panel, ">", history.nextpg).gameObject,
                Ui.Button("First", panel, "<<", history.homepg).gameObject,
                Ui.Button("Last", panel, ">>", history.endpg).gameObject
            };
            main.TotalBetCount = Ui.Label("TotalBetCount", panel, "");
            main.TotalWinCount = Ui.Label("TotalWinCount", panel, "");
            Ui.Button("Close", h, "Close", history.CloseButtonClick);

            // The row: play draw, transaction, date, opening balance, bet and win (each opening the
            // detail), balance change, closing balance, result.
            main.Prefab = Ui.Prefab("HistroyElement");
            // The detail popup and its element template are each built once, and both clickable
            // columns of every row point to them.
            GameObject detail = DetailPrefab();
            GameObject element = Ui.Prefab("HistoryDetailElement");
            element.AddComponent<Image>();
            Ui.Label("Bet", Ui.Make("Bet", element.transform).transform, "");
            Ui.Label("Amount", Ui.Make("Amount", element.transform).transform, "");
            string[] columns = { "PlayDraw", "TransactionID", "Date", "OpeningBalance", "TotalBet", "TotalWin", "BalanceChange", "ClosingBalance", "Result" };
            for (int i = 0; i < columns.Length; i++)
            {
                GameObject column = Ui.Make(columns[i], main.Prefab.transform);
                Ui.Label("Text", column.transform, "");
                // Index 4 is TotalBet and index 5 is TotalWin in columns, so only these two cells
                // get a DoubleHistoryDetailScript, an Image and a Button.
                if (i == 4 || i == 5)
                {
                    DoubleHistoryDetailScript script = column.AddComponent<DoubleHistoryDetailScript>();
                    script.objHistoryPopUp = detail;
                    script.objHistoryPopUpElement = element;
                    column.AddComponent<Image>();
                    // The click passes i == 5: true from the TotalWin cell and false from the
                    // TotalBet cell.
                    Ui.OnClick(column.AddComponent<Button>(), script.OpenHistoryDetails, i == 5);
                }
            }
        }

        // Panel: Title, Scroll/Content for the bet rows, Columns, Header (title, transaction id).
        static GameObject DetailPrefab()
        {
            // Children: Panel (Title, Scroll/Content, Columns, Header with Title and
            // TransactionId) and a Close button.
            GameObject detail = Ui.Prefab("HistoryDetail");
            Transform panel = Ui.Make("Panel", detail.transform).transform;
            Ui.Label("Title", panel, "");
            Ui.Make("Content", Ui.Make("Scroll", panel).transform);
            Ui.Make("Columns", panel);
            Transform header = Ui.Make("Header", panel).transform;
            Ui.Label("Title", header, "");
            Ui.Label("TransactionId", header, "");
            // CloseScript is added to the popup root itself, and its CloseButtonClick becomes the
            // Close button's handler.
            Ui.Button("Close", detail.transform, "Close", detail.AddComponent<CloseScript>().CloseButtonClick);
            return detail;
        }

        // A number table: count cells tagged tag, each with its label, the stake shown on it and its
        // win marker. DoubleMainSCript.Awake names them by number.
        static GameObject Cells(Transform parent, string name, int count, string tag)
        {
            GameObject container = Ui.Make(name, parent);
            for (int i = 0; i < count; i++)
            {
                // Cell names follow the loop index, so cell i of a container is "Cell" + i, from
                // Cell0 to Cell99 in the pair table.
                GameObject cell = Ui.Make("Cell" + i, container.transform);
                // The tag is set on every cell and also decides, at the end of the loop, which bet
                // script the cell gets.
                cell.tag = tag;
                cell.AddComponent<Image>();
                Ui.Label("Label", cell.transform, "");
                // BetInsterImage holds the two stake labels, and WinImage holds the star and the
                // winning number.
                Transform stake = Ui.Make("BetInsterImage", cell.transform).transform;
                Ui.Label("BetValue", stake, "");
                Ui.Label("BetNumber", stake, "");
                GameObject win = Ui.Make("WinImage", cell.transform);
                win.AddComponent<Image>();
                Ui.Make("Star", win.transform).AddComponent<Image>();
                Ui.Label("Number", win.transform, "");
                // Only "DoubleIn" and "FsingleIn" are matched; any other tag, such as "SsingleIn",
                // gets DoubleJPSsingleBetbuttonScript.
                if (tag == "DoubleIn")
                    cell.AddComponent<DoubleJPBetbuttonScript>();
                else if (tag == "FsingleIn")
                    cell.AddComponent<DoubleJPFsingleBetbuttonScript>();
                else
                    cell.AddComponent<DoubleJPSsingleBetbuttonScript>();
            }
            return container;
        }

        // A per-table clear button, passing itself as the scene file does.
        static void TableClear(Transform parent, string name, UnityEngine.Events.UnityAction<Button> handler)
        {
            // The button is made without a handler first, because it must exist before it can be
            // passed as the argument of its own click.
            Button button = Ui.Button(name, parent, "Clear");
            Ui.OnClick(button, handler, button);
        }

        static Text[] WheelTexts(Transform wheel)
        {
            // Each wheel gets ten labels, "Number0" to "Number9", stored at the index matching
            // their name.
            Text[] texts = new Text[10];
            for (int i = 0; i < 10; i++)
                texts[i] = Ui.Label("Number" + i, wheel, "");
            return texts;
        }
    }
}
