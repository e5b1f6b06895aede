/*
 * Builds the European and American roulette scenes in code from one routine, with a flag choosing
 * where they differ. Build makes the button sound and a level selector with five level buttons and
 * their limit labels, then two roots, the table canvas and the wheel, which the selector holds in
 * m_canvas. BuildTable creates the table's labels, buttons, chip templates, bet spots, top bars,
 * auto spin and history, and returns the RouletteMainScript, which BuildWheel then links to the
 * cameras, ball and wheel. The European branch adds the tier panel, a RouletteZoomScript and
 * pocket colliders with start triggers; the American branch adds zoom place markers, number 37
 * (00) on the table and its own ball script. Animator clip events added with AddEvent call the
 * ball, wheel and camera code at fixed times.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "Roulette" (MenuScript.strLevelRoulette: European timer, spin and table) and "ARoulette"
    /// (strLevelAmericanRoulette), desktop layout: the level selector, and the canvas and wheel it
    /// opens: the table with its bet spots, chips, tier groups (European), countdown, result panel,
    /// results list, history and auto spin; the wheel with its cameras, ball and pockets.
    /// </summary>
    public static class RouletteScene
    {
        /// <summary>
        /// The seconds from the ball clip's start to its events: the start sound, the ball free to
        /// touch the pockets (European) or the stop event (American).
        /// </summary>
        const float BallStart = 0.2f, BallOver = 3f, BallStops = 3.5f;

        /// <summary>
        /// The seconds the camera's zoom onto the wheel runs before the pockets pass the start
        /// positions (European).
        /// </summary>
        const float WheelTurn = 1f;

        /// <summary>
        /// Each value becomes both a chip button in the strip, named by its value, and a table chip
        /// template named Chip plus the value.
        /// </summary>
        static readonly int[] ChipValues = { 1, 2, 5, 10, 50, 100, 500, 1000, 2000, 5000 };
        /// <summary>
        /// These are the red numbers; the black outer bet is built as 1 to 36 without them.
        /// </summary>
        static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
        /// <summary>
        /// The single-zero wheel order: position p holds Wheel[p]. The neighbour tier groups, the
        /// European pockets and both clip events loop over numbers in this order.
        /// </summary>
        static readonly int[] Wheel = { 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35, 3, 26 };
        /// <summary>
        /// Four tier groups named by the numbers they cover; they are made after the 37 neighbour
        /// groups in TiersButtons, and the names are used exactly as written.
        /// </summary>
        static readonly string[] NamedTiers = { "5-8-10-11-13-16-23-24-27-30-33-36", "6-9-14-17-17-20-31-34-1", "0-2-3-4-7-12-15-18-21-19-22-25-26-28-29-32-35", "0-3-12-15-32-35-26" };

        public static void BuildEuropean()
        {
            Build(false);
        }

        public static void BuildAmerican()
        {
            Build(true);
        }

        /// <summary>
        /// Both variants follow this sequence; american changes only the header text here and the
        /// branches inside BuildTable and BuildWheel.
        /// </summary>
        static void Build(bool american)
        {
            ButtonsoundScript sound = Ui.Make("ButtonSound", null).AddComponent<ButtonsoundScript>();
            sound.gameObject.AddComponent<AudioSource>();

            RouletteLevelSelector selector = Ui.Make("RouletteLevelSelector", null).AddComponent<RouletteLevelSelector>();
            Transform s = selector.transform;
            Ui.Label("Header", s, american ? "American Roulette" : "Roulette");
            Ui.Make("DrawType", s).AddComponent<Image>();
            selector.arrSprite = Ui.Sprites(3);
            Ui.Label("RLSBalance", s, "");
            // The five level actions in order; the loop below pairs Level i with levels[i - 1] and
            // adds its four limit labels, for example InnerMin3 through OuterMax3 for Level 3.
            UnityEngine.Events.UnityAction[] levels = { selector.PlayLevel1, selector.PlayLevel2, selector.PlayLevel3, selector.PlayLevel4, selector.PlayLevel5 };
            for (int i = 1; i <= 5; i++)
            {
                Ui.Button("Level" + i, s, "Level " + i, levels[i - 1]);
                foreach (string column in new[] { "InnerMin", "InnerMax", "OuterMin", "OuterMax" })
                {
                    Ui.Label(column + i, s, "");
                }
            }
            Ui.Button("Back", s, "Back", selector.BackToMenu);

            GameObject canvasMain = Ui.Make("CanvasMain", null);
            canvasMain.AddComponent<Canvas>();
            GameObject wheel = Ui.Make("RouletteWheel", null);
            // In m_canvas, index 0 is the table root and index 1 is the wheel.
            selector.m_canvas = new GameObject[] { canvasMain, wheel };
            // The table comes first because BuildWheel looks up the RouletteZoomScript that
            // BuildTable added and uses the table's parent as the canvas root.
            RouletteMainScript main = BuildTable(canvasMain, american);
            BuildWheel(wheel, main, american);
            // Both roots are hidden only after they are fully built.
            canvasMain.SetActive(false);
            wheel.SetActive(false);
        }

        // The table canvas "CanvasTableUI" holds the main script; the top bars are TopLeftCamera
        // (time, countdown, result panel, hot and cold numbers) and TopRightCamera (results list).
        static RouletteMainScript BuildTable(GameObject canvasMain, bool american)
        {
            Transform cm = canvasMain.transform;
            // Everything on the table lives under CanvasTableUI, a child of canvasMain; BuildWheel
            // reaches canvasMain through this parent link.
            GameObject table = Ui.Make("CanvasTableUI", cm);
            Transform t = table.transform;
            // The chips are built first so the chip panel and CoinElement can be stored on the
            // main script as soon as it is added.
            ChipScript chips = BuildChips(t, out Transform coinElement);

            RouletteMainScript main = table.AddComponent<RouletteMainScript>();
            main.m_canvas = table.AddComponent<Canvas>();
            main.m_Chippanel = chips.gameObject;
            main.CoinElement = coinElement;
            Ui.Label("TestingText", t, "");
            main.m_Drtime = Ui.Label("DrawTime", t, "");
            main.m_Drdate = Ui.Label("DrawDate", t, "");
            main.m_DrOltid = Ui.Label("DrawPlayer", t, "");
            main.m_txtPlayerId = Ui.Label("PlayerId", t, "");
            main.m_ShowToolTipText = Ui.Label("ToolTip", t, "");
            Transform minMax = Ui.Make("MinMaxTable", t).transform;
            minMax.gameObject.AddComponent<Image>();
            main.m_inmin = Ui.Label("InMin", minMax, "");
            main.m_inmax = Ui.Label("InMax", minMax, "");
            main.m_outmin = Ui.Label("OutMin", minMax, "");
            main.m_outmax = Ui.Label("OutMax", minMax, "");
            // The Points, WinPoints and BetPoints panels pass their value texts into the main
            // script's balance, win and bet fields; on the European table the panels themselves
            // also go to the zoom script.
            GameObject points = Panel("Points", t, "Points", out main.balanceText);
            GameObject winPoints = Panel("WinPoints", t, "Win", out main.winamouttext);
            GameObject betPoints = Panel("BetPoints", t, "Bet", out main.totalBettext);
            main.txttranid = Ui.Label("TranId", t, "");
            // A one-element mask array; its only mask starts hidden and, on the European table, is
            // also the zoom script's UiImageMask.
            main.m_imageMasks = new GameObject[] { Ui.Make("ImageMask", t) };
            main.m_imageMasks[0].AddComponent<Image>();
            main.m_imageMasks[0].SetActive(false);
            main.CoinYellowImg = new Sprite();

            // Clear, Undo, Repeat, Double and Play call the main script directly; Play's button is
            // kept only as its GameObject.
            main.m_reset = Ui.Button("Reset", t, "Clear", main.Reset);
            main.m_undo = Ui.Button("Undo", t, "Undo", main.Undone);
            main.m_lastbeButtont = Ui.Button("LastBet", t, "Repeat", main.LastBet);
            main.m_doubleUp = Ui.Button("DoubleUp", t, "Double", main.DoubleUp);
            // lastbtn and doublebtn are the Repeat and Double buttons again, kept as GameObjects.
            main.lastbtn = main.m_lastbeButtont.gameObject;
            main.doublebtn = main.m_doubleUp.gameObject;
            main.deleteBetToggle = Ui.Make("Delete", t).AddComponent<Toggle>();
            Ui.Label("Label", main.deleteBetToggle.transform, "Delete");
            main.objPlay = Ui.Button("Play", t, "Play", main.Play).gameObject;

            // Chips as the table shows them: child 0 marks a win, child 1 is the face the code
            // changes, "Overlay" shows in delete mode, and the amount.
            main.chipPrefabs = new GameObject[ChipValues.Length];
            // chipPrefabs[i] matches ChipValues[i]; for example, index 4 is the Chip50 template.
            for (int i = 0; i < ChipValues.Length; i++)
            {
                GameObject chip = Ui.Prefab("Chip" + ChipValues[i]);
                Ui.Make("WinMark", chip.transform).AddComponent<Image>().gameObject.SetActive(false);
                Ui.Make("ChipImage", chip.transform).AddComponent<Image>().sprite = new Sprite();
                Ui.Make("Overlay", chip.transform).SetActive(false);
                Ui.Label("Amount", chip.transform, "");
                main.chipPrefabs[i] = chip;
            }
            main.CoinInstancesContainer = Ui.Make("CoinInstancesContainer", t);
            main.WinCoinInstancesContainer = Ui.Make("WinCoinInstancesContainer", t);
            main.m_swapObject = Ui.Make("WinCoinSwap", t);
            main.m_upObj = Ui.Make("LossAnchor", t);
            // Two fixed anchors are set in world space: LossAnchor at (0, 400) and WinAnchor at
            // (-400, -400).
            main.m_upObj.transform.position = new Vector3(0f, 400f, 0f);
            main.m_downObj = Ui.Make("WinAnchor", t);
            main.m_downObj.transform.position = new Vector3(-400f, -400f, 0f);
            // Each number gets one Trophy, one hidden mouse-over image and, on the European table
            // only, one hidden nT image: 37 numbers (0 to 36) for European and 38 for American,
            // where 37 is 00.
            for (int n = 0; n <= (american ? 37 : 36); n++)
            {
                Ui.Make("Trophy" + n, t);
                Ui.Make("ButtonMouseOver" + n, t).AddComponent<Image>().enabled = false;
                if (!american)
                {
                    Ui.Make(n + "T", t).AddComponent<Image>().enabled = false;
                }
            }

            // The table camera sits at z = -10, and every spot's LineRendering gets this camera.
            Camera tableCamera = Ui.Make("TableCamera", t).AddComponent<Camera>();
            tableCamera.transform.position = new Vector3(0f, 0f, -10f);
            main.BetButtons = Ui.Make("BetButtons", t);
            // Spots are laid on a grid of 40 per row, 20 units apart from (100, 100); for example,
            // spot k = 45 goes to (200, 120). The 157 European spots fill rows 0 to 3, and the 161
            // American spots put one spot in row 4.
            int k = 0;
            foreach (KeyValuePair<string, string> spot in Spots(american))
            {
                Spot(main.BetButtons.transform, spot.Key, spot.Value, new Vector3(100f + 20f * (k % 40), 100f + 20f * (k / 40), 0f), tableCamera);
                k++;
            }
            // The variant picks between the American zoom markers and the European tier panel.
            if (american)
            {
                BuildAmericanZoom(main, t);
            }
            else
            {
                BuildTiers(main, t);
            }

            // The top bars, the auto spin and the history are built in this order, and the history
            // button comes back as histroybtn, which the zoom script below also needs.
            TopLeftCamera left = BuildTopLeft(cm, main, american);
            TopRightCamera right = BuildTopRight(cm, american);
            AutoSpinControler auto = BuildAuto(t, main);
            main.histroybtn = BuildHistory(cm, left);
            // European only: the zoom script gathers the table, cameras, tier image, masks,
            // history button, panels and auto spin parts. Its MiddleCamera is set later, in
            // BuildWheel.
            if (!american)
            {
                RouletteZoomScript zoom = table.AddComponent<RouletteZoomScript>();
                zoom.m_LeftCamera = left.gameObject;
                zoom.rightCamera = right.gameObject;
                zoom.CanvasTable = table;
                zoom.UiImageMask = main.m_imageMasks[0];
                zoom.TierImage = main.m_TierImage;
                // A second, separate table mask that starts hidden and is held only by the zoom
                // script.
                zoom.CanvasTableImageMask = Ui.Make("CanvasTableImageMask", t);
                zoom.CanvasTableImageMask.SetActive(false);
                zoom.History = main.histroybtn;
                zoom.Point = points;
                zoom.WinPoints = winPoints;
                zoom.BetsPoints = betPoints;
                zoom.MinMaxTable = minMax.gameObject;
                zoom.TranId = main.txttranid.gameObject;
                zoom.Auto = auto.auto.gameObject;
                zoom.AutoFrame = auto.window;
                // AutoFrame is the auto spin window itself, and it gets its Image here.
                zoom.AutoFrame.AddComponent<Image>();
            }
            return main;
        }

        // The chip strip: ChipPanel (child 0 of the chip area) holds the arrows and the slider
        // (child 1) with ChipContainer; the chip buttons are named by their value.
        static ChipScript BuildChips(Transform t, out Transform coinElement)
        {
            // CoinElement is the chip area under the table; the chip panel and its ChipScript sit
            // under it, and it is passed back out for the main script.
            coinElement = Ui.Make("CoinElement", t).transform;
            ChipScript chips = Ui.Make("ChipPanel", coinElement).AddComponent<ChipScript>();
            Transform c = chips.transform;
            chips.m_leftArrow = Ui.Button("SlideLeft", c, "<", chips.SlideToLeft);
            // Both arrows are placed in world space, the left one at x = -340 and the right one at
            // x = 160.
            chips.m_leftArrow.transform.position = new Vector3(-340f, 0f, 0f);
            chips.coinSlider = Ui.Make("ChipSlider", c).transform;
            chips.chipContainer = Ui.Make("ChipContainer", chips.coinSlider).transform;
            chips.chipContainer.gameObject.AddComponent<AudioSource>();
            chips.m_rightArrow = Ui.Button("SlideRight", c, ">", chips.SlideToRight);
            chips.m_rightArrow.transform.position = new Vector3(160f, 0f, 0f);
            // The chip buttons are loose Ui.Prefab templates named by value; nothing here parents
            // them under chipContainer.
            chips.chips = new Button[ChipValues.Length];
            for (int i = 0; i < ChipValues.Length; i++)
            {
                GameObject chip = Ui.Prefab(ChipValues[i].ToString());
                chip.AddComponent<Image>();
                chips.chips[i] = chip.AddComponent<Button>();
                chip.AddComponent<ChipClickScript>();
                Ui.Label("Label", chip.transform, ChipValues[i].ToString());
            }
            return chips;
        }

        // The tier panel (European): TierImage keeps three children (mask, TiersButtons, zoom-out
        // button) before the tier chips; TiersButtons holds a group for each number with its
        // wheel neighbours, then the four named groups.
        static void BuildTiers(RouletteMainScript main, Transform t)
        {
            main.m_TierImage = Ui.Make("TierImage", t);
            main.m_TierImage.AddComponent<Image>();
            // Clicking the tier image calls zoomInTier; the TierZoomOut button below calls
            // zoomOutTier and starts hidden.
            main.m_TierImage.AddComponent<Button>().onClick.AddListener(main.zoomInTier);
            main.m_TierAnim = main.m_TierImage.AddComponent<Animator>();
            main.m_tierMaskImage = Ui.Make("TierMask", main.m_TierImage.transform).AddComponent<Image>();
            main.m_tierMaskImage.gameObject.SetActive(false);
            main.m_betsTierschild = Ui.Make("TiersButtons", main.m_TierImage.transform);
            main.m_zoomoutbutt = Ui.Button("TierZoomOut", main.m_TierImage.transform, "Back", main.zoomOutTier);
            main.m_zoomoutbutt.gameObject.SetActive(false);
            Ui.Make("TierImageDesktop", t);
            // A neighbour group for each number: find its wheel position p, take positions p - 2
            // to p + 2 wrapped by (q + 37) % 37, and join the numbers found there. For 0, p = 0
            // and positions 35, 36, 0, 1, 2 give 3-26-0-32-15; for 26, p = 36 gives 35-3-26-0-32.
            IEnumerable<string> neighbours = Enumerable.Range(0, 37).Select(n => System.Array.IndexOf(Wheel, n))
                .Select(p => string.Join("-", Enumerable.Range(p - 2, 5).Select(q => Wheel[(q + 37) % 37])));
            // That makes 37 neighbour groups and then the four named ones, 41 in all, each tagged
            // TiersGroup (a tag the project must define) and given a button, a sound source and
            // mouse events.
            foreach (string name in neighbours.Concat(NamedTiers))
            {
                GameObject group = Ui.Make(name, main.m_betsTierschild.transform);
                group.tag = "TiersGroup";
                group.AddComponent<Image>();
                group.AddComponent<Button>();
                group.AddComponent<AudioSource>();
                group.AddComponent<ButtonMouseEvent>();
            }
            // The zoom button for the European table image, with two sprites for its states.
            main.ZoomTableButton = Ui.Button("ZoomTable", t, "Zoom", main.EuropieanZoomTableImage);
            main.ZoomButtonImage = Ui.Sprites(2);
        }

        // The American table's zoom: the table and chip area move between their zoomed-in and
        // zoomed-out places, kept as marker objects.
        static void BuildAmericanZoom(RouletteMainScript main, Transform t)
        {
            // The American zoom treats BetButtons as the table; each pair of marker objects gives
            // the zoomed-in and zoomed-out place for the table, the chip panel, Repeat/Double,
            // History and Delete.
            main.TableGameobject = main.BetButtons.transform;
            main.ZoomInTable = Ui.Make("ZoomInTablePlace", t).transform;
            main.ZoomOutTable = Ui.Make("ZoomOutTablePlace", t).transform;
            main.ChipPanelToZoom = Ui.Make("ChipPanelZoomInPlace", t).transform;
            main.ChipPanelToZoomout = Ui.Make("ChipPanelZoomOutPlace", t).transform;
            main.doubleandprevbtnzoom = Ui.Make("RepeatZoomInPlace", t).transform;
            main.doubleandprevbtnzoomoff = Ui.Make("RepeatZoomOutPlace", t).transform;
            main.historyzoom = Ui.Make("HistoryZoomInPlace", t).transform;
            main.historyzoomoff = Ui.Make("HistoryZoomOutPlace", t).transform;
            // Here the zoom-out marker comes first: deleteBetToggle1 is the zoom-out place and
            // deleteBetToggle123 the zoom-in place.
            main.deleteBetToggle1 = Ui.Make("DeleteZoomOutPlace", t).transform;
            main.deleteBetToggle123 = Ui.Make("DeleteZoomInPlace", t).transform;
            main.ZoomInButton = Ui.Button("ZoomIn", t, "Zoom in", main.ZoomInTabelARoulette);
            // Zoom out starts hidden, so only Zoom in shows at first.
            main.ZoomOutButton = Ui.Button("ZoomOut", t, "Zoom out", main.ZoomOutTabelARoulette).gameObject;
            main.ZoomOutButton.SetActive(false);
            main.ZoomTableButton = Ui.Button("ZoomTable", t, "Zoom", main.ZoomTableImage);
            main.ZoomButtonImage = Ui.Sprites(2);
            // cancleBetbtn is the Clear button's object.
            main.cancleBetbtn = main.m_reset.gameObject;
        }

        static TopLeftCamera BuildTopLeft(Transform cm, RouletteMainScript main, bool american)
        {
            GameObject go = Ui.Make("TopLeftCamera", cm);
            go.AddComponent<AudioSource>();
            TopLeftCamera left = go.AddComponent<TopLeftCamera>();
            Transform l = go.transform;
            // The top-left bar gets both the main script and its GameObject.
            left.objRouletteMainScript = main;
            left.mainGameObject = main.gameObject;
            left.objServerTime = Ui.Label("ServerTime", l, "").gameObject;
            left.objRemainingTime = Ui.Label("RemainingTime", l, "").gameObject;
            left.objRemainingTimeBackgroundImage = Ui.Make("RemainingTimeBackground", l);
            left.txtplayerid = Ui.Label("PlayerId", l, "");
            left.spBetStatus = Ui.Sprites(2);
            Ui.Make("RemainingTimeClock", l);
            Ui.Make("Clocker", l).AddComponent<Image>();
            Ui.Make("BetStatusImage", l).AddComponent<Image>();
            // ResultBG holds the result colour image and five result labels.
            Transform result = Ui.Make("ResultBG", l).transform;
            Ui.Make("ResultColor", result).AddComponent<Image>();
            foreach (string name in new[] { "ResultTextValue", "In12", "In18", "InEO", "InRB" })
            {
                Ui.Label(name, result, "");
            }
            foreach (string name in new[] { "OccurRed", "OccurBlack", "OccurOdd", "OccurEven" })
            {
                Ui.Label(name, l, "");
            }
            // Five hot and five cold slots, each an image with a Text child.
            for (int i = 1; i <= 5; i++)
            {
                Ui.Label("Text", Ui.Make("Hot" + i, l).AddComponent<Image>().transform, "");
                Ui.Label("Text", Ui.Make("Cold" + i, l).AddComponent<Image>().transform, "");
            }
            // One clip slot per number: 37 on the European wheel, 38 on the American one.
            left.clip = new AudioClip[american ? 38 : 37];
            left.exitGameButton = Ui.Button("Exit", l, "Exit", left.BackToMenu);
            // Info calls OpenSupport, and the Close inside infoWindow calls CloseSupport.
            Ui.Button("Info", l, "Info", left.OpenSupport);
            left.infoWindow = Ui.Make("InfoWindow", l);
            Ui.Button("Close", left.infoWindow.transform, "Close", left.CloseSupport);
            return left;
        }

        // The results list keeps a fixed first child; each result is a copy of the element:
        // European, a ball (with the number) and four texts; American, the number.
        static TopRightCamera BuildTopRight(Transform cm, bool american)
        {
            GameObject go = Ui.Make("TopRightCamera", cm);
            TopRightCamera right = go.AddComponent<TopRightCamera>();
            Ui.Label("Title", Ui.Make("ResultList", go.transform).transform, "Results");
            right.objPrefabElement = Ui.Prefab("ResultElement");
            right.objPrefabElement.AddComponent<Image>();
            Transform e = right.objPrefabElement.transform;
            // The American element has only a Number label. The European element nests Number
            // inside a Ball image and adds four more labels, so code reading a European element
            // finds the number under Ball.
            if (american)
            {
                Ui.Label("Number", e, "");
            }
            else
            {
                Ui.Label("Number", Ui.Make("Ball", e).AddComponent<Image>().transform, "");
                foreach (string name in new[] { "OddEven", "Half", "Dozen", "Column" })
                {
                    Ui.Label(name, e, "");
                }
            }
            return right;
        }

        static AutoSpinControler BuildAuto(Transform t, RouletteMainScript main)
        {
            // Reuses the shared auto play builder, passes its button and count field to the main
            // script, and gives the window its own Close button.
            AutoSpinControler auto = Ui.AutoPlay(t);
            main.m_autoButton = auto.auto;
            main.autoInputField = auto.count;
            Ui.Button("AutoClose", auto.window.transform, "Close", auto.OnClickClose);
            return auto;
        }

        static GameObject BuildHistory(Transform cm, TopLeftCamera left)
        {
            // The History object sits under canvasMain beside the table, with its window under it
            // and its opening button directly on canvasMain.
            History history = Ui.Make("History", cm).AddComponent<History>();
            GameObject button = Ui.Button("HistoryButton", cm, "History", history.OpenHistory).gameObject;
            GameObject window = Ui.Make("HistoryWindow", history.transform);
            // The window is shared: History opens it, and TopLeftCamera holds it as m_historyBox.
            history.objHistory = left.m_historyBox = window;
            history.recordesOn1Page = 5;
            left.m_headingBg = Ui.Make("Heading", window.transform);
            Ui.Label("Title", left.m_headingBg.transform, "");
            Ui.Make("Panel", window.transform);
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
            foreach (string column in new[] { "OpeningBalance", "ClosingBalance", "BalanceChange", "PlayDraw", "TransactionID", "Date" })
            {
                Ui.Label(column, row.transform, "");
            }
            GameObject detail = HistoryDetailPrefab();
            GameObject element = Ui.Prefab("HistoryDetailElement");
            element.AddComponent<Image>();
            Ui.Label("Bet", element.transform, "");
            Ui.Label("Amount", element.transform, "");
            // TotalBet and TotalWin each get a HistoryDetailScript that shares one detail panel
            // and one detail row template; boolWinTrans is true only for TotalWin.
            foreach (string name in new[] { "TotalBet", "TotalWin" })
            {
                GameObject go = Ui.Make(name, row.transform);
                Ui.Label("Label", go.transform, "");
                HistoryDetailScript script = go.AddComponent<HistoryDetailScript>();
                script.boolWinTrans = name == "TotalWin";
                script.objHistoryPopUp = detail;
                script.objHistoryPopUpElement = element;
                go.AddComponent<Image>();
                go.AddComponent<Button>().onClick.AddListener(script.OpenHistoryDetails);
            }
            // The row's Result column holds an Image child.
            Ui.Make("Image", Ui.Make("Result", row.transform).transform).AddComponent<Image>();
            row.SetActive(false);
            window.SetActive(false);
            // The caller stores this opening button as histroybtn.
            return button;
        }

        // Panel: Columns, Scroll/Content for the bet rows, Close, Header (title, transaction id,
        // amount).
        static GameObject HistoryDetailPrefab()
        {
            GameObject detail = Ui.Prefab("HistoryDetail");
            Transform panel = Ui.Make("Panel", detail.transform).transform;
            Ui.Make("Columns", panel);
            Ui.Make("Content", Ui.Make("Scroll", panel).transform);
            Ui.Button("Close", panel, "Close", detail.AddComponent<CloseScript>().CloseButtonClick);
            Transform header = Ui.Make("Header", panel).transform;
            Ui.Label("Title", header, "");
            Ui.Label("TransactionId", header, "");
            Ui.Label("Amount", header, "");
            return detail;
        }

        // The wheel: the middle camera, the ball, the inner wheel. European: each pocket (StopBall,
        // child "Number"+N), each pocket's start trigger (the same child; BallAnimScript's
        // NumberTriggers) and the eight start positions; American: the ball start and stop scripts.
        static void BuildWheel(GameObject wheel, RouletteMainScript main, bool american)
        {
            Transform w = wheel.transform;
            // CameraScript sits on the wheel root and gets the temporary ball and the fixed
            // position made below.
            CameraScript cameras = wheel.AddComponent<CameraScript>();
            GameObject middle = Ui.Make("TopMiddleCamera", w);
            main.ToMiddleCamera = middle.AddComponent<Camera>();
            Animator cameraZoom = middle.AddComponent<Animator>();
            // RouletteZoomScript is added only to the European table, so on the American table
            // this lookup is null and MiddleCamera stays unset.
            RouletteZoomScript zoom = main.GetComponent<RouletteZoomScript>();
            if (zoom != null)
            {
                zoom.MiddleCamera = middle;
            }
            cameras.objTempBall = Ui.Make("TempBall", w);
            cameras.objTempBall.AddComponent<MeshRenderer>();
            cameras.fixPos = Ui.Make("FixPos", w).transform;
            // An Animator on the wheel root, kept as the main script's wheel zoom animator.
            main.m_RouletteGameobjZoom = wheel.AddComponent<Animator>();

            GameObject ballAnimation = Ui.Make("ball_animation", w);
            ballAnimation.AddComponent<AudioSource>();
            Animator ballAnimator = ballAnimation.AddComponent<Animator>();
            GameObject ball = Ui.Make("Ball", ballAnimation.transform);
            Collider ballCollider = ball.AddComponent<MeshCollider>();
            ball.AddComponent<MeshRenderer>();
            // The ball starts inactive; until something activates it, Touching fails for its
            // collider and the stop event sends nothing.
            ball.SetActive(false);
            // One trophy template is shared by every stop script on both wheels.
            GameObject trophy = Ui.Prefab("Trophy");
            trophy.AddComponent<Image>();

            if (american)
            {
                // On the American wheel no pocket colliders are built; one ball script gets the
                // ball animator, the inner wheel's animator and 19 clip slots.
                BallAnimationScript script = ballAnimation.AddComponent<BallAnimationScript>();
                script.BallAnimator = ballAnimator;
                script.animSoundClip = new AudioClip[19];
                GameObject inner = Ui.Make("inner wheel(421fr)", w);
                Animator innerAnimator = inner.AddComponent<Animator>();
                script.InnerWheelAnimator = innerAnimator;
                wheel.AddComponent<StartBallAnimationPosition>();
                StopBallPostion stop = inner.AddComponent<StopBallPostion>();
                stop.objTrophy = trophy;
                // main.transform.parent is canvasMain, because BuildTable put the main script on
                // CanvasTableUI under it.
                stop.objCanvasMain = main.transform.parent.gameObject;
                innerAnimator.AddEvent("AnimateInnerWheel", 0f, stop.InnerWheelAnimationStart);
                // The ball clip's events fire at 0.2 s, 3 s and 3.5 s after the clip starts.
                ballAnimator.AddEvent("AnimateBall", BallStart, script.BallAnimationStart);
                ballAnimator.AddEvent("AnimateBall", BallOver, script.BallAnimationOver);
                ballAnimator.AddEvent("AnimateBall", BallStops, script.CallStopBallAnimation);
                // Returning here ends the American build; everything below is European only.
                return;
            }

            BallAnimScript ballScript = ballAnimation.AddComponent<BallAnimScript>();
            ballScript.BallAnimator = ballAnimator;
            ballScript.animSoundClip = new AudioClip[19];
            GameObject innerWheel = Ui.Make("inner_wheel2", w);
            ballScript.InnerWheelAnimator = innerWheel.AddComponent<Animator>();
            GameObject polySurface = Ui.Make("polySurface8766", innerWheel.transform);
            // NumberTriggers is indexed by pocket number, while pockets is filled in wheel order;
            // for example, the third pocket built is 15, and its trigger is stored at
            // NumberTriggers[15].
            ballScript.NumberTriggers = new BoxCollider[37];
            List<Collider> pockets = new List<Collider>();
            foreach (int n in Wheel)
            {
                // Each number gets a pocket (box collider, Number child, StopBall) and a separate
                // trigger object with its own Number child, both under the inner wheel.
                GameObject pocket = Ui.Make("Pocket" + n, innerWheel.transform);
                pockets.Add(pocket.AddComponent<BoxCollider>());
                Ui.Make("Number" + n, pocket.transform);
                StopBall stop = pocket.AddComponent<StopBall>();
                stop.objTrophy = trophy;
                stop.objCanvasMain = main.transform.parent.gameObject;
                GameObject trigger = Ui.Make("PocketTrigger" + n, innerWheel.transform);
                Ui.Make("Number" + n, trigger.transform);
                ballScript.NumberTriggers[n] = trigger.AddComponent<BoxCollider>();
                // Pocket triggers start disabled, so the camera event below skips them until
                // something enables them.
                ballScript.NumberTriggers[n].enabled = false;
            }
            // Eight start positions, each with a StartTriggerScript that holds the inner wheel's
            // surface object.
            BoxCollider[] starts = new BoxCollider[8];
            for (int i = 1; i <= 8; i++)
            {
                GameObject start = Ui.Make("StartTriggers" + i, w);
                starts[i - 1] = start.AddComponent<BoxCollider>();
                start.AddComponent<StartTriggerScript>().InnerWheelPolysurface = polySurface;
            }

            // What the clips and the physics do: while the camera zooms onto the turning wheel,
            // each pocket trigger passes each start position (both colliders enabled and active);
            // the ball clip sounds, frees the ball and lets it run over the pockets.
            cameraZoom.AddEvent("CameraAnimationValue", WheelTurn, () =>
            {
                // Touching checks only enabled flags and active state, so every eligible start
                // receives OnTriggerEnter once per eligible pocket trigger, in wheel order; with
                // all 37 triggers and all 8 starts eligible, that is 296 messages.
                foreach (BoxCollider pocket in Wheel.Select(n => ballScript.NumberTriggers[n]))
                {
                    foreach (BoxCollider start in starts)
                    {
                        if (Touching(pocket, start))
                        {
                            // SendMessage calls OnTriggerEnter by name on each component of the
                            // start object, passing the pocket trigger's collider.
                            start.gameObject.SendMessage("OnTriggerEnter", pocket);
                        }
                    }
                }
            });
            ballAnimator.AddEvent("AnimateBall", BallStart, ballScript.BallAnimationStart);
            ballAnimator.AddEvent("AnimateBall", BallOver, ballScript.BallAnimationOver);
            // At BallStops the ball is checked against every pocket in wheel order, and each
            // pocket that passes Touching receives OnTriggerEnter with the ball's collider, which
            // reaches its StopBall.
            ballAnimator.AddEvent("AnimateBall", BallStops, () =>
            {
                foreach (Collider pocket in pockets)
                {
                    if (Touching(ballCollider, pocket))
                    {
                        pocket.gameObject.SendMessage("OnTriggerEnter", ballCollider);
                    }
                }
            });
        }

        /// <summary>
        /// True when both colliders are enabled and both objects are active in the hierarchy;
        /// positions and bounds are never compared.
        /// </summary>
        static bool Touching(Collider a, Collider b)
        {
            return a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy;
        }

        // A labelled panel with an image (its colours change in the zoom) and the value's text.
        static GameObject Panel(string name, Transform parent, string label, out Text value)
        {
            GameObject go = Ui.Make(name, parent);
            go.AddComponent<Image>();
            Ui.Label("Label", go.transform, label);
            // The value text is named after the panel, for example PointsText for Points.
            value = Ui.Label(name + "Text", go.transform, "");
            return go;
        }

        // A bet spot: its tag tells the kind, its name the numbers it covers.
        static void Spot(Transform betButtons, string name, string tag, Vector3 position, Camera camera)
        {
            // The name and tag come from Spots; Unity throws when the tag is not defined in the
            // project, so every spot kind must be listed there.
            GameObject go = Ui.Make(name, betButtons);
            go.tag = tag;
            go.transform.position = position;
            go.AddComponent<Image>();
            go.AddComponent<AudioSource>();
            go.AddComponent<ButtonMouseEvent>();
            // Each spot's LineRendering gets the table camera.
            go.AddComponent<LineRendering>().m_cam = camera;
        }

        // Every spot of the table (name, tag): 157 European, 161 American (37 is 00).
        static IEnumerable<KeyValuePair<string, string>> Spots(bool american)
        {
            List<KeyValuePair<string, string>> spots = new List<KeyValuePair<string, string>>();
            // add joins the numbers with hyphens to form the spot name, so the corner from n = 1
            // becomes 1-2-4-5, and it stores the kind as the tag.
            System.Action<string, IEnumerable<int>> add = (tag, numbers) => spots.Add(new KeyValuePair<string, string>(string.Join("-", numbers), tag));
            for (int n = 0; n <= (american ? 37 : 36); n++)
                add("Straight-up", new[] { n });
            for (int n = 1; n <= 36; n++)
            {
                // n % 3 != 0 skips the top of each group of three, so 1-2 and 2-3 are made but not
                // 3-4, giving 24 such splits; n <= 33 keeps n + 3 on the board, giving 33 more.
                if (n % 3 != 0)
                    add("Split", new[] { n, n + 1 });
                if (n <= 33)
                    add("Split", new[] { n, n + 3 });
            }
            // The zero splits: European pairs 0 with 1, 2 and 3; American pairs 0 with 1 and 2,
            // and 37 with 0, 2 and 3.
            foreach (int[] zero in american ? new[] { new[] { 0, 1 }, new[] { 0, 2 }, new[] { 0, 37 }, new[] { 2, 37 }, new[] { 3, 37 } } : new[] { new[] { 0, 1 }, new[] { 0, 2 }, new[] { 0, 3 } })
                add("Split", zero);
            // Twelve streets, from 1-2-3 up to 34-35-36.
            for (int n = 1; n <= 34; n += 3)
                add("Street", new[] { n, n + 1, n + 2 });
            foreach (int[] zero in american ? new[] { new[] { 0, 1, 2 }, new[] { 0, 2, 37 }, new[] { 2, 3, 37 } } : new[] { new[] { 0, 1, 2 }, new[] { 0, 2, 3 } })
                add("Street", zero);
            // Corners start at each n from 1 to 32 that is not a multiple of 3, 22 in all; for
            // example, 32 gives 32-33-35-36.
            for (int n = 1; n <= 32; n++)
            {
                if (n % 3 != 0)
                    add("Corner", new[] { n, n + 1, n + 3, n + 4 });
            }
            // The top line is a Five line of 0, 1, 2, 3 and 37 on the American table, and a Corner
            // 0-1-2-3 on the European one.
            if (american)
                add("Five line", new[] { 0, 1, 2, 3, 37 });
            else
                add("Corner", new[] { 0, 1, 2, 3 });
            // Eleven six lines, with n running from 1 to 31 in steps of 3; for example, 31 gives
            // 31 to 36.
            for (int n = 1; n <= 31; n += 3)
                add("Six line", Enumerable.Range(n, 6));
            // Three dozens, starting at 1, 13 and 25.
            for (int n = 1; n <= 25; n += 12)
                add("Dozen", Enumerable.Range(n, 12));
            // The three columns are also tagged Dozen; r = 3 keeps x % 3 == 0, giving 3-6-...-36.
            for (int r = 1; r <= 3; r++)
                add("Dozen", Enumerable.Range(1, 36).Where(x => x % 3 == r % 3));
            // The six outer bets are added in this order: 1-18, 19-36, red, black, odd, even.
            add("Outer", Enumerable.Range(1, 18));
            add("Outer", Enumerable.Range(19, 18));
            add("Outer", Red);
            add("Outer", Enumerable.Range(1, 36).Except(Red));
            add("Outer", Enumerable.Range(1, 36).Where(x => x % 2 == 1));
            add("Outer", Enumerable.Range(1, 36).Where(x => x % 2 == 0));
            return spots;
        }
    }
}
