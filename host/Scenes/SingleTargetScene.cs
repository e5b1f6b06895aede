/*
 * Builds in code the scene objects for two single-target wheel games, a jackpot variant and a
 * plain one, and binds them to each game's scripts. BuildJackpot and Build follow the same
 * sequence: a level selector, Layout for the shared table objects, the game's own chip, cell and
 * wheel components, the main script, then AutoAndHistory, Info and Details, and last Finish. The
 * private Table and Tabs classes carry object references from one helper to the next so that the
 * main and info scripts can be bound to them. Call order matters: Chip needs the "Chips" group
 * from Layout, Info finds its page buttons in the history window from AutoAndHistory, and Finish
 * hides all the canvases only after everything is wired.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "SingleTargetJP" (MenuScript.strLevelSingleTargetjp, SingleJPMainScript) and "SingleTarget"
    /// (strLevelSingleTarget, STMainScript): the level selector, and the canvases it opens: the
    /// table with its ten cells, chips, buttons, wheel and result list, the info window, the auto
    /// play window, and the history canvas with its row template. Both games hold the same
    /// objects; the jackpot game adds Odd, Even and the jackpot sphere.
    /// </summary>
    public static class SingleTargetScene
    {
        /// <summary>
        /// The seconds the wheel clip "Play" runs before its end event calls showWin.
        /// </summary>
        public const float WheelSeconds = 3f;

        /// <summary>
        /// The seconds the result clip "Play" runs before its end event calls SingleResultAnimEnd.
        /// </summary>
        const float ResultSeconds = 1f;

        /// <summary>
        /// Nine chip names; each becomes a Toggle under "Chips" through Chip, sharing that object's
        /// ToggleGroup.
        /// </summary>
        static readonly string[] ChipNames = { "Toggle00", "Toggle0", "Toggle1", "Toggle2", "Toggle3", "Toggle4", "Toggle5", "Toggle6", "Toggle7" };

        // The objects both main scripts bind, made once.
        class Table
        {
            /// <summary>
            /// Filled by Layout, except for Auto, HistoryScript, HistoryWindow and HistoryRow,
            /// which AutoAndHistory sets later.
            /// </summary>
            public GameObject Canvas, CanvasHistory, Countdown, Timer, ScreenBlock, WinImage, UpObj, DownObj, Play, ResultElement, InfoWindow, Wheel, Result, Spindle;
            public Text ServerTime, ServerDate, PlayerId, TranId, Balance, TotalBet, TotalWin, ResultText;
            public Button Clear, Undo, Repeat, Double, Info, History, Home;
            public Toggle Remove;
            /// <summary>
            /// Index i holds the cell named i.ToString(), so the arrays line up with the numbers 0
            /// to 9 that are shown on the cells and wheel segments.
            /// </summary>
            public GameObject[] Cells = new GameObject[10];
            public Text[] WheelText = new Text[10];
            public Image Target;
            public AutoSpinControler Auto;
            public HistoryTalmetec HistoryScript;
            public GameObject HistoryWindow, HistoryRow, Detail, DetailElement;
        }

        /// <summary>
        /// Jackpot variant: beyond Build it binds the spindle, target, sprites, the sphere with its
        /// animator and ten materials, the win image, the circle countdown, a TestingText label and
        /// the Odd and Even buttons.
        /// </summary>
        public static void BuildJackpot()
        {
            // The selector is a root object; Selector returns one Level button per action, five
            // here, and each starts non-interactable.
            SingleJpLevelSelector selector = Ui.Make("LevelSelector", null).AddComponent<SingleJpLevelSelector>();
            selector.m_plays = Selector(selector.transform, new UnityAction[] { selector.PlayLevel1, selector.PlayLevel2, selector.PlayLevel3, selector.PlayLevel4, selector.PlayLevel5 }, selector.BackToMenu);
            selector.arrSprite = Ui.Sprites(3);

            Table table = Layout();
            // The selector receives both canvases, which Finish leaves inactive.
            selector.m_canvas = new GameObject[] { table.Canvas, table.CanvasHistory };
            foreach (string chip in ChipNames)
                Chip(table, chip).AddComponent<SingleJPChipsScript>();
            for (int i = 0; i < 10; i++)
            {
                SingleJPBetButtons cell = table.Cells[i].AddComponent<SingleJPBetButtons>();
                // Child 3 depends on the creation order in Layout (ButtonImage 0, RemoveOverlay 1,
                // InputFieldSingle 2, Win 3, Number 4); adding a child ahead of Win there shifts
                // the index in both games.
                cell.m_win = table.Cells[i].transform.GetChild(3);
                // The path picks the BetValue under ButtonImage, not the one under Win; renaming
                // either part makes Find return null and GetComponent throw.
                cell.ButtonValue = table.Cells[i].transform.Find("ButtonImage/BetValue").GetComponent<Text>();
            }

            // The wheel: its clip "Play" ends in showWin; the jackpot sphere spins on "JackPotPlay".
            SingleJPRotateWheelScript wheel = table.Wheel.AddComponent<SingleJPRotateWheelScript>();
            Animator wheelAnimator = table.Wheel.AddComponent<Animator>();
            // The wheel's end event is bound before any other wheel field is set, using the same
            // WheelSeconds that Build uses.
            wheelAnimator.AddEvent("Play", WheelSeconds, wheel.showWin);
            wheel.mainScriptGameobject = table.Canvas;
            wheel.wheelText = table.WheelText;
            // Both fields receive the same Spindle object that Layout gave an AudioSource and a
            // CircleCollider2D.
            wheel.m_WheelSpindleCollider = wheel.Spindel = table.Spindle;
            wheel.m_wheelSPrites = Ui.Sprites(10);
            wheel.m_targetImage = table.Target;
            wheel.ResultText = table.ResultText;
            // The sphere is a child of the wheel; its GameObject is also handed to main.Sphere
            // further down, so both scripts refer to one object.
            GameObject sphere = Ui.Make("Sphere", table.Wheel.transform);
            wheel.jackpotAnimatorcontroller = sphere.AddComponent<Animator>();
            wheel.sphere = sphere.AddComponent<MeshRenderer>();
            // Ten materials, matching the ten cells and segments; each slot is filled so that none
            // of the array entries stays null.
            wheel.sphereMaterial = new Material[10];
            for (int i = 0; i < wheel.sphereMaterial.Length; i++)
                wheel.sphereMaterial[i] = new Material();
            SingleJPResultanimScript resultAnim = table.Result.AddComponent<SingleJPResultanimScript>();
            wheel.ResultAnimatorController = table.Result.AddComponent<Animator>();
            // Here the end event calls SingleResultAnimEnd as a direct delegate; Build reaches the
            // same name through SendMessage instead.
            wheel.ResultAnimatorController.AddEvent("Play", ResultSeconds, resultAnim.SingleResultAnimEnd);

            Transform t = table.Canvas.transform;
            table.Canvas.AddComponent<AudioSource>();
            // Added after every chip, cell and wheel component, so those start first, as the
            // Layout comment requires.
            SingleJPMainScript main = table.Canvas.AddComponent<SingleJPMainScript>();
            // Must follow the main script and must run before table.Auto, table.HistoryWindow and
            // table.HistoryScript.page are read below, since this call is what sets them.
            AutoAndHistory(table);
            Ui.Label("TestingText", t, "");
            main.objServerTime = table.ServerTime.gameObject;
            main.objServerDate = table.ServerDate.gameObject;
            main.txtplayerid = table.PlayerId;
            main.txttranid = table.TranId;
            main.balanceText = table.Balance;
            main.totalPlayText = table.TotalBet;
            main.totalWinText = table.TotalWin;
            main.objCountdownTimer = table.Countdown;
            main.countDownText = table.Countdown.GetComponent<Text>();
            // Three slots left at default(Color); nothing here fills them.
            main.countdownColors = new Color[3];
            // The circle countdown with its Back and Fill images exists only in the jackpot scene.
            main.CircleCountDown = Ui.Make("Circle", t);
            Ui.Make("Back", main.CircleCountDown.transform).AddComponent<Image>();
            Ui.Make("Fill", main.CircleCountDown.transform).AddComponent<Image>();
            main.timerimg = table.Timer;
            main.m_screenBlock = table.ScreenBlock;
            main.m_winimage = table.WinImage;
            main.m_upObj = table.UpObj;
            main.m_downObj = table.DownObj;
            main.objPlay = table.Play;
            // Play was stored as a GameObject, so its Button has to be fetched before main.Play
            // can be added as a listener.
            table.Play.GetComponent<Button>().onClick.AddListener(main.Play);
            main.clearButton = table.Clear;
            // Unlike Double and Home, Clear is wired through Ui.OnClick, which is passed the
            // button itself as well as the handler.
            Ui.OnClick(table.Clear, main.SingleBetReset, table.Clear);
            main.undoButton = table.Undo;
            main.m_lastBetButton = table.Repeat;
            main.m_doubleUpButton = table.Double;
            table.Double.onClick.AddListener(main.DoubleBet);
            main.info = table.Info;
            main.history = table.History;
            main.homeButton = table.Home;
            table.Home.onClick.AddListener(main.ExitToMenu);
            main.m_removeToggle = table.Remove;
            // The toggle's bool is ignored, so RemoveBet runs both when Remove is switched on and
            // when it is switched off.
            table.Remove.onValueChanged.AddListener(on => main.RemoveBet());
            // Both fields point at the same auto button from the auto play window.
            main.autoButton = main.m_autoButton = table.Auto.auto;
            // Each side passes a fixed string, "Odd" or "Even", to one shared handler.
            main.m_oddBut = Ui.Button("Odd", t, "Odd", () => main.PlaceBetOddOrEven("Odd"));
            main.m_evenButt = Ui.Button("Even", t, "Even", () => main.PlaceBetOddOrEven("Even"));
            // The same array object as table.Cells, so the main script sees the cells in index
            // order 0 to 9.
            main.singleBetButtons = table.Cells;
            main.objPrefabElement = table.ResultElement;
            main.InfoWindowPrefab = table.InfoWindow;
            main.Sphere = sphere;
            Ui.Button("Close", table.InfoWindow.transform, "Close", main.InfoWindowClose);
            SingleJPInfoScript info = table.InfoWindow.AddComponent<SingleJPInfoScript>();
            // Info reads HistoryWindow, so it must come after AutoAndHistory; it also hides the
            // info window before returning.
            Tabs tabs = Info(table);
            info.toggleHistory = tabs.History;
            info.togglePayout = tabs.Payout;
            info.toggleGameRules = tabs.Rules;
            info.ObjHistory = table.HistoryWindow;
            info.objPayout = tabs.PayoutPanel;
            info.objGameRules = tabs.RulesPanel;
            info.m_navigateButtons = tabs.Pages;
            // The navigation text is the same Text as the history script's page label, so both
            // scripts write into one label.
            info.m_navText = table.HistoryScript.page;

            // For each of the row's TotalBet and TotalWin objects the lambda adds a detail script,
            // gives it the shared detail prefabs and returns its OpenHistoryDetails as the click
            // listener; totalWin is true only for TotalWin.
            Details(table, (go, totalWin) =>
            {
                SingleJPHistoryDetailScript detail = go.AddComponent<SingleJPHistoryDetailScript>();
                detail.m_totalWinOpen = totalWin;
                detail.m_historyDetail = table.Detail;
                detail.m_historyDetailElement = table.DetailElement;
                return detail.OpenHistoryDetails;
            });
            // Last step, after every component has been added and bound.
            Finish(table);
        }

        /// <summary>
        /// Plain variant: the same sequence as BuildJackpot, without the spindle, target, sprites,
        /// sphere, win image, circle countdown, TestingText and Odd or Even buttons.
        /// </summary>
        public static void Build()
        {
            STLevelselector selector = Ui.Make("LevelSelector", null).AddComponent<STLevelselector>();
            selector.m_plays = Selector(selector.transform, new UnityAction[] { selector.PlayLevel1, selector.PlayLevel2, selector.PlayLevel3, selector.PlayLevel4, selector.PlayLevel5 }, selector.BackToMenu);
            selector.arrSprite = Ui.Sprites(3);

            Table table = Layout();
            selector.m_canvas = new GameObject[] { table.Canvas, table.CanvasHistory };
            foreach (string chip in ChipNames)
                Chip(table, chip).AddComponent<STChipsScript>();
            for (int i = 0; i < 10; i++)
            {
                STBetButtons cell = table.Cells[i].AddComponent<STBetButtons>();
                cell.m_win = table.Cells[i].transform.GetChild(3);
                cell.ButtonValue = table.Cells[i].transform.Find("ButtonImage/BetValue").GetComponent<Text>();
            }

            // The wheel: its clip "Play" ends in showWin, the result's clip "Play" in SingleResultAnimEnd.
            STRotateWheelScript wheel = table.Wheel.AddComponent<STRotateWheelScript>();
            // The wheel's end event uses the same WheelSeconds as in the jackpot scene.
            table.Wheel.AddComponent<Animator>().AddEvent("Play", WheelSeconds, wheel.showWin);
            wheel.mainScriptGameobject = table.Canvas;
            wheel.wheelText = table.WheelText;
            wheel.ResultText = table.ResultText;
            STResultanimScript resultAnim = table.Result.AddComponent<STResultanimScript>();
            wheel.ResultAnimatorController = table.Result.AddComponent<Animator>();
            // SendMessage looks SingleResultAnimEnd up by name at call time on the Result object's
            // components, so renaming that method breaks this binding without any compile error.
            wheel.ResultAnimatorController.AddEvent("Play", ResultSeconds, () => resultAnim.SendMessage("SingleResultAnimEnd"));

            Transform t = table.Canvas.transform;
            table.Canvas.AddComponent<AudioSource>();
            STMainScript main = table.Canvas.AddComponent<STMainScript>();
            // Same placement rule as in BuildJackpot: after the main script, and before table.Auto
            // and the history objects are read.
            AutoAndHistory(table);
            main.objServerTime = table.ServerTime.gameObject;
            main.objServerDate = table.ServerDate.gameObject;
            main.txtplayerid = table.PlayerId;
            main.txttranid = table.TranId;
            main.balanceText = table.Balance;
            main.totalPlayText = table.TotalBet;
            main.totalWinText = table.TotalWin;
            main.objCountdownTimer = table.Countdown;
            main.countDownText = table.Countdown.GetComponent<Text>();
            main.timerimg = table.Timer;
            main.m_screenBlock = table.ScreenBlock;
            main.m_upObj = table.UpObj;
            main.m_downObj = table.DownObj;
            main.objPlay = table.Play;
            table.Play.GetComponent<Button>().onClick.AddListener(main.Play);
            main.clearButton = table.Clear;
            Ui.OnClick(table.Clear, main.SingleBetReset, table.Clear);
            main.undoButton = table.Undo;
            main.m_lastBetButton = table.Repeat;
            main.m_doubleUpButton = table.Double;
            table.Double.onClick.AddListener(main.DoubleBet);
            main.info = table.Info;
            main.history = table.History;
            main.homeButton = table.Home;
            table.Home.onClick.AddListener(main.ExitToMenu);
            main.m_removeToggle = table.Remove;
            table.Remove.onValueChanged.AddListener(on => main.RemoveBet());
            // Both auto button fields share one Button, as in the jackpot scene.
            main.autoButton = main.m_autoButton = table.Auto.auto;
            main.singleBetButtons = table.Cells;
            main.objPrefabElement = table.ResultElement;
            main.InfoWindowPrefab = table.InfoWindow;
            Ui.Button("Close", table.InfoWindow.transform, "Close", main.InfoWindowClose);
            STInfoScript info = table.InfoWindow.AddComponent<STInfoScript>();
            Tabs tabs = Info(table);
            info.toggleHistory = tabs.History;
            info.togglePayout = tabs.Payout;
            info.toggleGameRules = tabs.Rules;
            info.ObjHistory = table.HistoryWindow;
            info.objPayout = tabs.PayoutPanel;
            info.objGameRules = tabs.RulesPanel;
            info.m_navigateButtons = tabs.Pages;
            info.m_navText = table.HistoryScript.page;

            // Same pattern as in BuildJackpot, with the plain game's detail script.
            Details(table, (go, totalWin) =>
            {
                STHistoryDetailScript detail = go.AddComponent<STHistoryDetailScript>();
                detail.m_totalWinOpen = totalWin;
                detail.m_historyDetail = table.Detail;
                detail.m_historyDetailElement = table.DetailElement;
                return detail.OpenHistoryDetails;
            });
            Finish(table);
        }

        // Header/DrawType (the draw type's sprite), LSBalance, Level1..5, Min1..5, Max1..5, Back.
        static Button[] Selector(Transform s, UnityAction[] levels, UnityAction back)
        {
            // Header holds DrawType, the image that shows the draw type's sprite.
            Ui.Make("DrawType", Ui.Make("Header", s).transform).AddComponent<Image>();
            Ui.Label("LSBalance", s, "");
            // One button for each action passed in; both callers pass five, giving Level1 to
            // Level5.
            Button[] plays = new Button[levels.Length];
            for (int i = 0; i < levels.Length; i++)
            {
                // Names and captions are 1-based while i is 0-based: i = 0 gives "Level1" and
                // "Level 1", next to Min1 and Max1.
                plays[i] = Ui.Button("Level" + (i + 1), s, "Level " + (i + 1), levels[i]);
                // This builder never enables the level buttons.
                plays[i].interactable = false;
                Ui.Label("Min" + (i + 1), s, "");
                Ui.Label("Max" + (i + 1), s, "");
            }
            Ui.Button("Back", s, "Back", back);
            return plays;
        }

        // The chips and cells go first, so that their scripts start before the main script's.
        static Table Layout()
        {
            Table table = new Table();
            // Both canvases are root objects; Finish deactivates them.
            table.Canvas = Ui.Make("Canvas", null);
            table.CanvasHistory = Ui.Make("CanvasHistory", null);
            Transform t = table.Canvas.transform;
            // Chip later finds this object by the name "Chips" and takes its ToggleGroup, so
            // Layout has to run first.
            Ui.Make("Chips", t).AddComponent<ToggleGroup>();

            // The cells "0".."9": ButtonImage (stake, remove overlays, clear), the remove overlay,
            // the typed amount, the win visual (child 3, its child 1 blinks) and the number.
            Transform cells = Ui.Make("Cells", t).transform;
            for (int i = 0; i < 10; i++)
            {
                GameObject cell = Ui.Make(i.ToString(), cells);
                // Unity throws when a tag is set that is not defined in the project's tag list.
                cell.tag = "SingleBetButton";
                cell.AddComponent<Image>();
                cell.AddComponent<Button>();
                cell.AddComponent<AudioSource>();
                Transform image = Ui.Make("ButtonImage", cell.transform).transform;
                image.gameObject.AddComponent<Image>();
                Ui.Label("BetValue", image, "0");
                // Both overlays start hidden.
                Ui.Make("Overlay", image).SetActive(false);
                Ui.Make("DelOverlay", image).SetActive(false);
                Ui.Button("ClearButton", image, "x");
                Ui.Make("RemoveOverlay", cell.transform).SetActive(false);
                Ui.Field("InputFieldSingle", cell.transform, InputField.ContentType.Standard, 5);
                GameObject win = Ui.Make("Win", cell.transform);
                win.AddComponent<Image>();
                // Creation order gives Glow index 0 and Blink index 1, the child that the comment
                // above says blinks.
                foreach (string part in new[] { "Glow", "Blink", "Frame", "Star" })
                    Ui.Make(part, win.transform).AddComponent<Image>();
                Ui.Label("BetValue", win.transform, "");
                // The win visual starts hidden.
                win.SetActive(false);
                Ui.Label("Number", cell.transform, i.ToString());
                table.Cells[i] = cell;
            }

            table.ServerTime = Ui.Label("ServerTime", t, "");
            table.ServerDate = Ui.Label("ServerDate", t, "");
            table.PlayerId = Ui.Label("PlayerId", t, "");
            table.TranId = Ui.Label("TranId", t, "");
            table.Balance = Ui.Label("Balance", t, "");
            table.TotalBet = Ui.Label("TotalBet", t, "");
            table.TotalWin = Ui.Label("TotalWin", t, "");
            table.Countdown = Ui.Label("Countdown", t, "").gameObject;
            table.Timer = Ui.Make("TimerImage", t);
            table.ScreenBlock = Ui.Make("ScreenBlock", t);
            table.WinImage = Ui.Make("WinImage", t);
            // The win image starts hidden; only the jackpot scene binds it.
            table.WinImage.SetActive(false);
            table.UpObj = Ui.Make("LossAnchor", t);
            table.DownObj = Ui.Make("WinAnchor", t);
            // Stored as a GameObject, which is why both builders call GetComponent<Button> before
            // adding the Play listener.
            table.Play = Ui.Button("Play", t, "Play").gameObject;
            table.Clear = Ui.Button("Clear", t, "Clear");
            table.Undo = Ui.Button("Undo", t, "Undo");
            table.Repeat = Ui.Button("Repeat", t, "Repeat");
            table.Double = Ui.Button("Double", t, "Double");
            table.Info = Ui.Button("Info", t, "Info");
            table.History = Ui.Button("History", t, "History");
            table.Home = Ui.Button("Home", t, "Home");
            // A plain Toggle with no ToggleGroup, so it switches on and off on its own.
            table.Remove = Ui.Make("Remove", t).AddComponent<Toggle>();

            // The result list keeps its header; each result is a copy of the element: its number
            // and the jackpot multiplier.
            Ui.Label("Header", Ui.Make("ResultList", t).transform, "Results");
            table.ResultElement = Ui.Prefab("ResultElement");
            table.ResultElement.AddComponent<Image>();
            Ui.Label("Number", table.ResultElement.transform, "");
            Ui.Label("Multiplier", table.ResultElement.transform, "");

            table.Wheel = Ui.Make("Wheel", t);
            for (int i = 0; i < 10; i++)
                table.WheelText[i] = Ui.Label("Segment" + i, table.Wheel.transform, "");
            // Only BuildJackpot hands the spindle to a wheel script; in Build it is made but never
            // bound.
            table.Spindle = Ui.Make("Spindle", table.Wheel.transform);
            table.Spindle.AddComponent<AudioSource>();
            table.Spindle.AddComponent<CircleCollider2D>();
            // The target image is bound only by the jackpot wheel.
            table.Target = Ui.Make("Target", table.Wheel.transform).AddComponent<Image>();
            table.Result = Ui.Make("Result", t);
            table.ResultText = Ui.Label("ResultText", table.Result.transform, "");
            table.InfoWindow = Ui.Make("InfoWindow", t);

            // The detail panel: Panel/Header (title, transaction id), Columns, Scroll/Content; Close.
            table.Detail = Ui.Prefab("HistoryDetail");
            Transform panel = Ui.Make("Panel", table.Detail.transform).transform;
            Transform header = Ui.Make("Header", panel).transform;
            Ui.Label("Title", header, "");
            Ui.Label("TransactionId", header, "");
            Ui.Make("Columns", panel);
            Ui.Make("Content", Ui.Make("Scroll", panel).transform);
            // The detail's Close button calls CloseScript.CloseButtonClick on a CloseScript added
            // to the detail object itself.
            Ui.Button("Close", table.Detail.transform, "Close", table.Detail.AddComponent<CloseScript>().CloseButtonClick);
            table.DetailElement = Ui.Prefab("HistoryDetailElement");
            table.DetailElement.AddComponent<Image>();
            Ui.Label("Bet", table.DetailElement.transform, "");
            Ui.Label("Amount", table.DetailElement.transform, "");
            return table;
        }

        // The auto play window and the history canvas, made after the main script, whose Start
        // they follow (AutoSpinControler and HistoryTalmetec read mainScript in theirs).
        static void AutoAndHistory(Table table)
        {
            Transform t = table.Canvas.transform;
            // Its return value is kept so that both builders can read table.Auto.auto afterwards.
            table.Auto = Ui.AutoPlay(t);

            // The history canvas: the window's list holds the row template under Back/Panel.
            table.HistoryScript = table.CanvasHistory.AddComponent<HistoryTalmetec>();
            // The History button opens the history window through the history script on
            // CanvasHistory.
            table.History.onClick.AddListener(table.HistoryScript.OpenHistory);
            GameObject window = table.HistoryWindow = Ui.Make("HistoryWindow", table.CanvasHistory.transform);
            table.HistoryScript.objHistory = window;
            // Five records per history page.
            table.HistoryScript.recordesOn1Page = 5;
            Ui.Make("PanelHistoryList", Ui.Make("Panel", window.transform).transform);
            Ui.Make("Scrollbar", window.transform);
            // There are two PanelHistoryList objects, one in Panel and one in Back/Panel; the row
            // template goes into the second.
            Transform list = Ui.Make("PanelHistoryList", Ui.Make("Panel", Ui.Make("Back", window.transform).transform).transform).transform;
            table.HistoryScript.page = Ui.Label("Page", window.transform, "");
            // These four names are what Info looks up to build its page buttons, so renaming any
            // of them makes that Find return null.
            Ui.Button("Prev", window.transform, "<", table.HistoryScript.prevpg);
            Ui.Button("Next", window.transform, ">", table.HistoryScript.nextpg);
            Ui.Button("First", window.transform, "<<", table.HistoryScript.homepg);
            Ui.Button("Last", window.transform, ">>", table.HistoryScript.endpg);
            Ui.Button("Close", window.transform, "Close", table.HistoryScript.CloseButtonClick);
            Ui.Label("TotalTotalBet", window.transform, "");
            Ui.Label("TotalTotalWin", window.transform, "");
            // Details later adds TotalBet and TotalWin to this row, after the six columns and
            // Result.
            table.HistoryRow = Ui.Make("HistoryElement", list);
            foreach (string column in new[] { "OpeningBalance", "ClosingBalance", "PlayDraw", "TransactionID", "Date", "BalanceChange" })
                Ui.Label(column, table.HistoryRow.transform, "");
            Ui.Label("Text", Ui.Make("Result Panel", Ui.Make("Result", table.HistoryRow.transform).transform).transform, "");

            // The template stays inactive, so only its copies are shown.
            table.HistoryRow.SetActive(false);
        }

        /// <summary>
        /// Finds "Chips" by name on every call; before Layout has run, Find returns null and the
        /// call throws.
        /// </summary>
        static GameObject Chip(Table table, string name)
        {
            Transform chips = table.Canvas.transform.Find("Chips");
            GameObject go = Ui.Make(name, chips);
            go.AddComponent<Image>();
            go.AddComponent<AudioSource>();
            // With a shared ToggleGroup, switching one chip on switches the other chips off.
            go.AddComponent<Toggle>().group = chips.GetComponent<ToggleGroup>();
            return go;
        }

        // The info window's tabs: history (the history window, its page buttons and text), payout
        // and rules; the caller binds them to its info script.
        class Tabs
        {
            public Toggle History, Payout, Rules;
            public GameObject PayoutPanel, RulesPanel;
            public Button[] Pages;
        }

        /// <summary>
        /// Builds the three tab toggles and their payout and rules panels, and gathers the page
        /// buttons from the history window that AutoAndHistory has already built.
        /// </summary>
        static Tabs Info(Table table)
        {
            Transform w = table.InfoWindow.transform;
            Tabs tabs = new Tabs();
            tabs.History = Ui.Make("HistoryToggle", w).AddComponent<Toggle>();
            tabs.Payout = Ui.Make("PayoutToggle", w).AddComponent<Toggle>();
            tabs.Rules = Ui.Make("RulesToggle", w).AddComponent<Toggle>();
            tabs.PayoutPanel = Ui.Make("Payout", w);
            tabs.RulesPanel = Ui.Make("Rules", w);
            // The order is Prev, Next, First, Last, matching the name array used inside the loop.
            tabs.Pages = new Button[4];
            for (int i = 0; i < 4; i++)
                tabs.Pages[i] = table.HistoryWindow.transform.Find(new[] { "Prev", "Next", "First", "Last" }[i]).GetComponent<Button>();
            // The info window is hidden once its tabs exist.
            table.InfoWindow.SetActive(false);
            return tabs;
        }

        // The row's TotalBet and TotalWin open the transaction's detail.
        static void Details(Table table, Func<GameObject, bool, UnityAction> addDetail)
        {
            // Two buttons on the row template; the flag passed to addDetail is true only for
            // TotalWin.
            foreach (string name in new[] { "TotalBet", "TotalWin" })
            {
                GameObject go = Ui.Make(name, table.HistoryRow.transform);
                go.AddComponent<Image>();
                // addDetail is called once for each object, so each button gets its own detail
                // script and its own listener.
                go.AddComponent<Button>().onClick.AddListener(addDetail(go, name == "TotalWin"));
                Ui.Label("Label", go.transform, "");
            }
        }

        /// <summary>
        /// Hides the history window and both canvases after the build is done; any object that
        /// needs activation wiring has to be set up before this call.
        /// </summary>
        static void Finish(Table table)
        {
            table.HistoryWindow.SetActive(false);
            table.Canvas.SetActive(false);
            table.CanvasHistory.SetActive(false);
        }
    }
}
