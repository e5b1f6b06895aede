using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "Keno" (MenuScript.strLevelKeno): the 80 number buttons, the 20 result balls and the bowl,
    /// the selected-bets strip, the quantity and lucky pick, the cart and scheme windows, the
    /// results window, the auto play window, and the history canvas with its row template.
    /// </summary>
    public static class KenoScene
    {
        /// <summary>
        /// The seconds a ball's clip "Play" runs before its end event, and the bowl's clip.
        /// </summary>
        const float BallSeconds = 0.4f;
        const float BowlSeconds = 2f;

        // Start order: the windows' tables, the selected-bets strip and AutoSpinControler start
        // before the main script (which fills the scheme table, hides the windows and reads
        // AutoSpinControler.thisObj), the countdown after it (it reads the draw type it sets).
        public static void Build()
        {
            GameObject main = Ui.Make("Main", null);
            main.AddComponent<Canvas>();
            Transform t = main.transform;

            SelectedBetsScript selected = Ui.Make("SelectedBets", t).AddComponent<SelectedBetsScript>();
            for (int i = 0; i < 10; i++)
            {
                selected.selectedBets[i] = Ui.Label("Selected" + (i + 1), selected.transform, "");
            }
            GameObject cartWindow = CartWindow(t);
            GameObject schemeWindow = SchemeWindow(t);

            AutoSpinControler auto = Ui.AutoPlay(t);

            main.AddComponent<AudioSource>();
            KenoMainScript keno = main.AddComponent<KenoMainScript>();
            keno.cartWindow = cartWindow;
            keno.schemeWindow = schemeWindow;
            keno.autoButton = auto.auto;
            keno.autoInputField = auto.count;
            keno.betButtonAudio = Ui.Make("BetButtonAudio", t).AddComponent<AudioSource>();
            keno.otherButtonAudio = Ui.Make("OtherButtonAudio", t).AddComponent<AudioSource>();
            keno.kenoFallingBall = Ui.Make("FallingBallAudio", t).AddComponent<AudioSource>();
            keno.txtplayerid = Ui.Label("PlayerId", t, "");
            keno.objServerTime = Ui.Label("ServerTime", t, "").gameObject;
            keno.balanceText = Ui.Label("Balance", t, "");
            keno.winText = Ui.Label("Win", t, "");
            keno.playText = Ui.Label("Plays", t, "");
            keno.playAmountText = Ui.Label("PlayAmount", t, "");

            // The number buttons, named as KenoMainScript finds them and BetButtonScript parses
            // them; the label shows the number.
            Transform numbers = Ui.Make("BetButtons", t).transform;
            for (int n = 1; n <= 80; n++)
            {
                GameObject go = Ui.Button("BetButtonsButton" + n, numbers, n.ToString()).gameObject;
                go.AddComponent<BetButtonScript>();
            }

            keno.quantityInputield = Ui.Field("Quantity", t, InputField.ContentType.Standard, 3);
            keno.luckyNumberDropdown = Ui.Make("LuckyNumber", t).AddComponent<Dropdown>();
            keno.luckyNumberDropdown.captionText = Ui.Label("Label", keno.luckyNumberDropdown.transform, "5");
            // KenoMainScript.Start wires these buttons itself.
            keno.lPButton = Ui.Button("LuckyPick", t, "Lucky pick");
            keno.addToCartButton = Ui.Button("AddToCart", t, "Add to cart");
            keno.cartButton = Ui.Button("Cart", t, "Cart");
            keno.clearButton = Ui.Button("Clear", t, "Clear");
            keno.schemeButton = Ui.Button("Scheme", t, "Scheme");
            keno.resultButton = Ui.Button("Results", t, "Results");
            keno.printButton = Ui.Button("Print", t, "Print");
            keno.exitButton = Ui.Button("Exit", t, "Exit");
            keno.m_lastBet = Ui.Button("LastBet", t, "Last bet");
            keno.m_doubleUp = Ui.Button("DoubleUp", t, "Double");
            keno.playButton = Ui.Button("Play", t, "Play");
            keno.playButton.interactable = false;
            keno.objPlay = keno.playButton.gameObject;
            keno.objCountdownTimer = Ui.Make("Countdown", t);
            keno.InputBlocker = Ui.Make("InputBlocker", t);

            // The bowl: its clip "Play" starts the bowl sound and at its end reports it stopped.
            GameObject bowl = Ui.Make("Boul", t);
            keno.boulAnimator = bowl.AddComponent<Animator>();
            BoulScript boul = bowl.AddComponent<BoulScript>();
            boul.boulSound = bowl.AddComponent<AudioSource>();
            keno.boulAnimator.AddEvent("Play", 0f, boul.BoulSoundPlay);
            keno.boulAnimator.AddEvent("Play", BowlSeconds, boul.SetAnimationIsStop);

            // The result balls: each ball's clip "Play" plays the falling sound and at its end
            // starts the next ball; the last ball's end reports the balls stopped.
            Transform balls = Ui.Make("ResultBalls", t).transform;
            for (int i = 0; i < 20; i++)
            {
                GameObject ball = Ui.Make("ResultBallsResultingBall" + i, balls);
                ball.AddComponent<Image>();
                Animator animator = ball.AddComponent<Animator>();
                ResultingBallScript script = ball.AddComponent<ResultingBallScript>();
                animator.AddEvent("Play", 0f, script.KenoFallingBallAudio);
                animator.AddEvent("Play", BallSeconds, i < 19 ? script.PlayNextResultingBallAnimation : script.SetAnimationIsStop);
            }

            keno.objResult = ResultPrefab();
            keno.objResultElement = Ui.Prefab("ResultElement");
            Ui.Label("Time", keno.objResultElement.transform, "");
            Ui.Label("Numbers", keno.objResultElement.transform, "");

            KenoCountDownScript countDown = main.AddComponent<KenoCountDownScript>();
            countDown.countDownText = keno.objCountdownTimer.AddComponent<Text>();

            BuildHistory(keno);
        }

        // The cart: TableScript with "Scroll View/Viewport/Content", whose first child stays; each
        // row is a copy of the RowScript row.
        static GameObject CartWindow(Transform parent)
        {
            GameObject window = Ui.Make("CartWindow", parent);
            TableScript table = window.AddComponent<TableScript>();
            table.recycle = window.AddComponent<AudioSource>();
            Transform content = Ui.Make("Content", Ui.Make("Viewport", Ui.Make("Scroll View", window.transform).transform).transform).transform;
            Ui.Label("Header", content, "Numbers / Qty");
            table.closeButton = Ui.Button("Close", window.transform, "Close");
            table.removeAllButton = Ui.Button("RemoveAll", window.transform, "Remove all");

            GameObject row = Ui.Prefab("CartRow");
            RowScript script = row.AddComponent<RowScript>();
            script.betsText = new Text[10];
            for (int i = 0; i < 10; i++)
            {
                script.betsText[i] = Ui.Label("Bet" + (i + 1), row.transform, "");
            }
            script.quantityText = Ui.Label("Quantity", row.transform, "");
            script.removeButton = Ui.Button("Remove", row.transform, "Remove");
            table.tableRow = row;
            return window;
        }

        // The scheme: a row for each count of matches, a cell for each count of picks.
        static GameObject SchemeWindow(Transform parent)
        {
            GameObject window = Ui.Make("SchemeWindow", parent);
            SchemeTableScript table = window.AddComponent<SchemeTableScript>();
            Ui.Make("Content", window.transform);
            table.closeButton = Ui.Button("Close", window.transform, "Close");

            GameObject row = Ui.Prefab("SchemeRow");
            SchemeRowScript script = row.AddComponent<SchemeRowScript>();
            script.matchingBallText = Ui.Label("Matches", row.transform, "");
            script.cellsText = new Text[10];
            for (int i = 0; i < 10; i++)
            {
                script.cellsText[i] = Ui.Label("Picks" + (i + 1), row.transform, "");
            }
            table.tableRow = row;
            return window;
        }

        // The results window: Title, then Body/Scroll/Content (child 1, 1, 0) for the elements.
        static GameObject ResultPrefab()
        {
            GameObject result = Ui.Prefab("ResultPanel");
            KenoResultScript script = result.AddComponent<KenoResultScript>();
            Ui.Label("Title", result.transform, "Results");
            Transform body = Ui.Make("Body", result.transform).transform;
            Ui.Label("Columns", body, "Draw / Numbers");
            Ui.Make("Content", Ui.Make("Scroll", body).transform);
            Ui.Button("Close", result.transform, "Close", script.CloseButtonClick);
            return result;
        }

        static void BuildHistory(KenoMainScript keno)
        {
            GameObject canvasHistory = Ui.Make("CanvasHistory", null);
            HistoryTalmetec history = canvasHistory.AddComponent<HistoryTalmetec>();
            keno.historyButton = Ui.Button("History", keno.transform, "History", history.OpenHistory);
            GameObject window = Ui.Make("HistoryWindow", canvasHistory.transform);
            history.objHistory = window;
            history.recordesOn1Page = 5;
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
            GameObject detail = HistoryDetailPrefab();
            GameObject element = Ui.Prefab("HistoryDetailElement");
            element.AddComponent<Image>();
            Ui.Label("Bet", element.transform, "");
            Ui.Label("Amount", element.transform, "");
            foreach (string column in new[] { "OpeningBalance", "ClosingBalance", "PlayDraw", "TransactionID", "Date" })
            {
                Ui.Label(column, row.transform, "");
            }
            DetailButton(row.transform, "TotalBet", false, detail, element);
            DetailButton(row.transform, "TotalWin", true, detail, element);
            Ui.Label("BalanceChange", row.transform, "");
            Ui.Label("Result", row.transform, "");
            row.SetActive(false);
            window.SetActive(false);
        }

        static void DetailButton(Transform row, string name, bool totalWin, GameObject popUp, GameObject element)
        {
            GameObject go = Ui.Make(name, row);
            KenoHistoryDetailScript detail = go.AddComponent<KenoHistoryDetailScript>();
            detail.boolWinTrans = totalWin;
            detail.objHistoryPopUp = popUp;
            detail.objHistoryPopUpElement = element;
            go.AddComponent<Image>();
            go.AddComponent<Button>().onClick.AddListener(detail.OpenHistoryDetails);
            Ui.Label("Label", go.transform, "");
        }

        // Panel: Columns, Scroll/Content for the bet rows, Footer, Header (title, transaction
        // id), as the detail script indexes them; Close.
        static GameObject HistoryDetailPrefab()
        {
            GameObject detail = Ui.Prefab("HistoryDetail");
            Transform panel = Ui.Make("Panel", detail.transform).transform;
            Ui.Label("Columns", panel, "Numbers / Bet : Win");
            Ui.Make("Content", Ui.Make("Scroll", panel).transform);
            Ui.Make("Footer", panel);
            Transform header = Ui.Make("Header", panel).transform;
            Ui.Label("Title", header, "");
            Ui.Label("TransactionId", header, "");
            Ui.Button("Close", detail.transform, "Close", detail.AddComponent<KenoHistoryScript>().CloseButtonClick);
            return detail;
        }
    }
}
