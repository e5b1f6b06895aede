/*
 * Builds the Baccarat scene in code. Build makes the level selector with its title, draw-type
 * image, balance label and level buttons, then two canvases that the selector holds in
 * canvasArray. BuildTable puts BaccaratMainScript on the table canvas and fills its fields with
 * labels, buttons, chip toggles, bet spots, card stops and prefabs. BuildHistory then puts
 * HistoryTalmetec on the history canvas and wires the history window and its row template to the
 * same main script. Both canvases end inactive, so the selector is the only visible part when the
 * scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "Baccarat" (MenuScript.strLevelBaccarat): the level selector, and the canvases it opens: the
    /// table with its pay texts, bet spots, chips, play scheme, cards, winner and result bar, the
    /// info and auto play windows, and "Canvas History" with the history window and its row template.
    /// </summary>
    public static class BaccaratScene
    {
        /// <summary>
        /// The ten chip values, smallest first; index i pairs the betting toggle, the play scheme
        /// toggle and the placed-chip prefab "Chip" plus the value, so all three arrays have
        /// ChipValues.Length entries in this order.
        /// </summary>
        static readonly int[] ChipValues = { 1, 10, 50, 100, 500, 1000, 5000, 10000, 25000, 100000 };

        /// <summary>
        /// The canvases go into canvasArray in the order table, history. Each is deactivated only
        /// after BuildTable and BuildHistory have wired it.
        /// </summary>
        public static void Build()
        {
            BaccaratLevelSelector selector = Ui.Make("LevelSelector", null).AddComponent<BaccaratLevelSelector>();
            Transform s = selector.transform;
            Ui.Label("Title", s, "Baccarat");
            Ui.Make("DrawType", s).AddComponent<Image>();
            selector.arrSprite = Ui.Sprites(3);
            selector.objBalance = Ui.Label("LSBalance", s, "").gameObject;
            // The back handler comes first, then the five level handlers in level order.
            Ui.Levels(s, selector.BackToMenu, selector.PlayLevel1, selector.PlayLevel2, selector.PlayLevel3, selector.PlayLevel4, selector.PlayLevel5);

            GameObject canvas = Ui.Make("Canvas", null);
            GameObject canvasHistory = Ui.Make("Canvas History", null);
            selector.canvasArray = new GameObject[] { canvas, canvasHistory };
            selector.objPlayScheme = BuildTable(canvas, canvasHistory);
            canvas.SetActive(false);
            canvasHistory.SetActive(false);
        }

        // The main script starts before AutoSpinControler and HistoryTalmetec (which read
        // mainScript). Returns the play scheme panel.
        static GameObject BuildTable(GameObject canvas, GameObject canvasHistory)
        {
            Transform t = canvas.transform;
            // The Canvas must be added before the main script's fields are set, because canvasMain
            // reads it back with GetComponent; without it that field would be null.
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<AudioSource>();
            canvas.AddComponent<AudioSource>();
            BaccaratMainScript main = canvas.AddComponent<BaccaratMainScript>();
            main.canvasMain = canvas.GetComponent<Canvas>();

            // The pay texts, in the order InitPatValues fills them: tie, any pair player and banker,
            // pair of a rank player and banker, player, banker, banker on six.
            Transform pays = Ui.Make("Pays", t).transform;
            foreach (string pay in new[] { "TiePay", "AnyDoublePlayerPay", "AnyDoubleBankerPay", "PlayerDoublePay", "BankerDoublePay", "PlayerPay", "BankerPay", "BankerSixPay" })
            {
                Ui.Label(pay, pays, "");
            }

            // Two parallel toggle sets: chips.chips are the chips used while betting, each with
            // BaccaratChipClickScript, and scheme.chips belong to the play scheme panel, each with
            // BaccaratPlaySchemeChipClickScript. Only the betting container gets a ToggleGroup.
            BaccaratChipScript chips = Ui.Make("Chips", t).AddComponent<BaccaratChipScript>();
            chips.gameObject.AddComponent<ToggleGroup>();
            chips.chipContainer = chips.transform;
            chips.chips = new Toggle[ChipValues.Length];
            BaccaratPlaySchemeScript scheme = Ui.Make("PlaySchemePanel", t).AddComponent<BaccaratPlaySchemeScript>();
            scheme.chipContainer = Ui.Make("SchemeChips", scheme.transform).transform;
            scheme.chips = new Toggle[ChipValues.Length];
            for (int i = 0; i < ChipValues.Length; i++)
            {
                chips.chips[i] = Ui.ChipToggle(ChipValues[i].ToString());
                chips.chips[i].gameObject.AddComponent<BaccaratChipClickScript>();
                scheme.chips[i] = Ui.ChipToggle(ChipValues[i].ToString());
                scheme.chips[i].gameObject.AddComponent<BaccaratPlaySchemeChipClickScript>();
            }
            // m_toggleChips takes the scheme's set and m_toggleSelectedChips the betting set;
            // swapping them would cross the two panels.
            main.m_toggleChips = scheme.chips;
            main.m_toggleSelectedChips = chips.chips;

            main.objServerTime = Ui.Label("ServerTime", t, "").gameObject;
            main.playerID = Ui.Label("PlayerId", t, "");
            main.txttranid = Ui.Label("TranId", t, "");
            main.m_min = Ui.Label("Min", t, "");
            main.m_max = Ui.Label("Max", t, "");
            main.balanceText = Ui.Label("BalanceText", t, "");
            main.totalBetText = Ui.Label("TotalBetText", t, "");
            main.totalWinText = Ui.Label("TotalWinText", t, "");
            main.playerTotalText = Ui.Label("PlayerTotal", t, "");
            main.bankerTotalText = Ui.Label("BankerTotal", t, "");
            main.objInputBlocker = Ui.Make("InputBlocker", t);

            // The bet spots, direct children of BetButtons, tagged by kind and named as the main
            // script finds them; PlayerDoubleN and BankerDoubleN bet on a pair of rank N (1 ace to
            // 13 king). Submit_Data reads as many spots as the game's combination (31).
            main.BetButtons = Ui.Make("BetButtons", t);
            // Player sits left at x -300, Banker right at 300 and Tie in the centre, all on the
            // row y 0.
            Spot(main.BetButtons, "Player", "Player", -300, 0);
            Spot(main.BetButtons, "Banker", "Banker", 300, 0);
            Spot(main.BetButtons, "Tie", "Tie", 0, 0);
            Spot(main.BetButtons, "AnyDoublePlayer", "ADoublePlayer", -300, -150);
            Spot(main.BetButtons, "AnyDoubleBanker", "ADoubleBanker", 300, -150);
            // Rank 1 puts PlayerDouble1 at x -610 and rank 13 puts PlayerDouble13 at -130; the
            // banker row runs from 130 to 610, so the two rows of 13 mirror each other around x 0.
            // With the five spots above, that makes 3 + 2 + 26 = 31 spots.
            for (int rank = 1; rank <= 13; rank++)
            {
                Spot(main.BetButtons, "PlayerDouble" + rank, "PDoublePlayer", -650 + rank * 40, -300);
                Spot(main.BetButtons, "BankerDouble" + rank, "PDoubleBanker", 90 + rank * 40, -300);
            }
            main.CoinInstancesContainer = Ui.Make("CoinInstancesContainer", t);
            main.chipPrefabs = new GameObject[ChipValues.Length];
            for (int i = 0; i < ChipValues.Length; i++)
            {
                // Each chip prefab gets, in this child order, a Blink image, the ChipImage, a
                // Label text and a hidden Overlay.
                GameObject chip = Ui.Prefab("Chip" + ChipValues[i]);
                Ui.Make("Blink", chip.transform).AddComponent<Image>();
                Ui.Make("ChipImage", chip.transform).AddComponent<Image>().sprite = new Sprite();
                Ui.Label("Label", chip.transform, "");
                Ui.Make("Overlay", chip.transform).SetActive(false);
                main.chipPrefabs[i] = chip;
            }

            // These buttons get no handler here; Close and Info below are the only ones wired to
            // main's methods in this block.
            main.clearButton = Ui.Button("Clear", t, "Clear");
            main.undoButton = Ui.Button("Undo", t, "Undo");
            main.lastBetButton = Ui.Button("LastBet", t, "Repeat");
            main.m_doubleUp = Ui.Button("DoubleUp", t, "Double");
            main.deleteBetToggle = Ui.Make("Delete", t).AddComponent<Toggle>();
            main.objPlay = Ui.Make("Play", t);
            main.dealButton = Ui.Button("Deal", main.objPlay.transform, "Deal");
            main.objCountdownTimer = Ui.Make("Countdown", t);
            // The countdown Text lives on the Countdown object itself, so deactivating
            // objCountdownTimer hides the text with it.
            main.countDownText = main.objCountdownTimer.AddComponent<Text>();
            main.homeButton = Ui.Button("Home", t, "Home");

            // The info window holds the pay texts OpenInfo fills, then its close button.
            main.objInfo = main.objInfoWindow = Ui.Make("InfoWindow", t);
            foreach (string pay in new[] { "Player", "Banker", "BankerSix", "Tie", "AnyDoublePlayer", "AnyDoubleBanker", "PlayerDouble", "BankerDouble" })
            {
                Ui.Label(pay, main.objInfo.transform, "");
            }
            main.closeInfoButton = Ui.Button("Close", main.objInfo.transform, "Close", main.CloseInfo);
            main.infoButton = Ui.Button("Info", t, "Info", main.OpenInfo);

            // The cards: the deck, each card's two stops (where it turns, where it lies) and the
            // card that moves between them.
            Transform cards = Ui.Make("Cards", t).transform;
            // Each card's turn stop lies 100 right of its resting place, e.g. PlayerCard1Turn at
            // -300 and PlayerCard1 at -400. Each later card rests where the previous card of its
            // side turns: PlayerCard2 rests at -300, BankerCard2 at 300.
            main.cardTranform = Card("Deck", cards, 0, 400);
            main.playerCard1Tranform1 = Card("PlayerCard1Turn", cards, -300, 200);
            main.playerCard1Tranform2 = Card("PlayerCard1", cards, -400, 200);
            main.bankerCard1Tranform1 = Card("BankerCard1Turn", cards, 300, 200);
            main.bankerCard1Tranform2 = Card("BankerCard1", cards, 200, 200);
            main.playerCard2Tranform1 = Card("PlayerCard2Turn", cards, -200, 200);
            main.playerCard2Tranform2 = Card("PlayerCard2", cards, -300, 200);
            main.bankerCard2Tranform1 = Card("BankerCard2Turn", cards, 400, 200);
            main.bankerCard2Tranform2 = Card("BankerCard2", cards, 300, 200);
            main.playerCard3Tranform1 = Card("PlayerCard3Turn", cards, -100, 200);
            main.playerCard3Tranform2 = Card("PlayerCard3", cards, -200, 200);
            main.bankerCard3Tranform1 = Card("BankerCard3Turn", cards, 500, 200);
            main.bankerCard3Tranform2 = Card("BankerCard3", cards, 400, 200);
            // The moving card starts on the deck's spot, (0, 400).
            main.animatingCardTranform = Card("MovingCard", cards, 0, 400);
            main.blankSprite = new Sprite();
            main.cardBackSprite = new Sprite();
            main.winnerSprite = Ui.Sprites(3);
            main.objWinner = Ui.Make("Winner", t);
            main.objWinner.AddComponent<Image>();
            // The two win marks start hidden.
            main.m_playerWinSpr = Ui.Make("PlayerWins", t);
            main.m_bankerWinSpr = Ui.Make("BankerWins", t);
            main.m_playerWinSpr.SetActive(false);
            main.m_bankerWinSpr.SetActive(false);

            // The result bar keeps one fixed child; each result is a copy of the element: the
            // winner letter under player, tie or banker.
            main.objResultPanel = Ui.Make("ResultPanel", t);
            Ui.Label("Title", main.objResultPanel.transform, "Results");
            main.objResultElement = Ui.Prefab("ResultElement");
            // Every result copy thus has three children, P, T and B, each holding a Text named
            // "Text".
            foreach (string side in new[] { "P", "T", "B" })
            {
                Ui.Label("Text", Ui.Make(side, main.objResultElement.transform).transform, "");
            }

            AutoSpinControler auto = Ui.AutoPlay(t);
            main.autoButton = auto.auto;
            main.autoInputfield = auto.count;

            // The history is built last because it needs main: the History button goes on the
            // table canvas, and objHistory and objElement are set on main.
            BuildHistory(canvasHistory, main);
            return scheme.gameObject;
        }

        static void BuildHistory(GameObject canvasHistory, BaccaratMainScript main)
        {
            HistoryTalmetec history = canvasHistory.AddComponent<HistoryTalmetec>();
            // The History button sits on the table canvas while its handler belongs to the history
            // canvas's HistoryTalmetec.
            main.historyButton = Ui.Button("History", main.transform, "History", history.OpenHistory);
            GameObject window = Ui.Make("HistoryWindow", canvasHistory.transform);
            history.objHistory = main.objHistory = window;
            history.recordesOn1Page = 5;
            // The window holds two lists named PanelHistoryList: one under Panel, the other under
            // Back/Panel.
            Ui.Make("PanelHistoryList", Ui.Make("Panel", window.transform).transform);
            Ui.Make("Scrollbar", window.transform);
            Ui.Make("PanelHistoryList", Ui.Make("Panel", Ui.Make("Back", window.transform).transform).transform);
            history.page = Ui.Label("Page", window.transform, "");
            // The four page buttons call the history's prevpg, nextpg, homepg and endpg; the page
            // label shows the page, and there are 5 records per page.
            Ui.Button("Prev", window.transform, "<", history.prevpg);
            Ui.Button("Next", window.transform, ">", history.nextpg);
            Ui.Button("First", window.transform, "<<", history.homepg);
            Ui.Button("Last", window.transform, ">>", history.endpg);
            Ui.Button("Close", window.transform, "Close", history.CloseButtonClick);
            Ui.Label("TotalTotalBet", window.transform, "");
            Ui.Label("TotalTotalWin", window.transform, "");
            window.SetActive(false);

            // The row template: the columns (child 8 the result: the player's and the banker's
            // cards and points); its TotalBet and TotalWin open the transaction's detail.
            GameObject row = Ui.Prefab("HistoryElement");
            GameObject detail = Ui.HistoryDetailPrefab();
            GameObject element = Ui.Prefab("HistoryDetailElement");
            element.AddComponent<Image>();
            Ui.Label("Bet", element.transform, "");
            Ui.Label("Amount", element.transform, "");
            // Each of the eight columns is an Image cell with a Text child, taking child indexes 0
            // to 7; this is why the Result added after the loop is child 8, and adding a column
            // would shift that index. Only TotalBet and TotalWin get a detail script and a Button
            // calling OpenHistoryDetails, with boolWinTrans true for TotalWin alone.
            foreach (string column in new[] { "OpeningBalance", "ClosingBalance", "PlayDraw", "TransactionID", "Date", "TotalBet", "TotalWin", "BalanceChange" })
            {
                GameObject cell = Ui.Make(column, row.transform);
                cell.AddComponent<Image>();
                Ui.Label("Text", cell.transform, "");
                if (column == "TotalBet" || column == "TotalWin")
                {
                    BaccaratHistoryDetailScript script = cell.AddComponent<BaccaratHistoryDetailScript>();
                    script.boolWinTrans = column == "TotalWin";
                    script.objHistoryPopUp = detail;
                    script.objHistoryPopUpElement = element;
                    cell.AddComponent<Button>().onClick.AddListener(script.OpenHistoryDetails);
                }
            }
            // Result/Result Panel holds a Player and a Banker hand, each with three card images
            // named like "Player 1" to "Player 3" and a text named by the upper-cased side, e.g.
            // "PLAYERText".
            Transform result = Ui.Make("Result Panel", Ui.Make("Result", row.transform).transform).transform;
            foreach (string side in new[] { "Player", "Banker" })
            {
                Transform hand = Ui.Make(side, result).transform;
                for (int i = 1; i <= 3; i++)
                {
                    Ui.Make(side + " " + i, hand).AddComponent<Image>();
                }
                Ui.Label(side.ToUpper() + "Text", hand, "");
            }
            // The same row template is given to both objElement and m_objElementRc.
            main.objElement = main.m_objElementRc = row;
        }

        /// <summary>
        /// The position is local to BetButtons. The tag gives the spot's kind, and the spot's win
        /// and lose speeds are both 2000.
        /// </summary>
        static void Spot(GameObject betButtons, string name, string tag, float x, float y)
        {
            GameObject go = Ui.Make(name, betButtons.transform);
            go.tag = tag;
            go.transform.localPosition = new Vector3(x, y, 0f);
            go.AddComponent<Image>();
            go.AddComponent<AudioSource>();
            BaccaratButtonMouseEvent spot = go.AddComponent<BaccaratButtonMouseEvent>();
            spot.m_winspeed = spot.m_looseSpeed = 2000f;
        }

        /// <summary>
        /// A card stop is an Image at a position local to the Cards parent; only its Transform is
        /// kept on the main script.
        /// </summary>
        static Transform Card(string name, Transform parent, float x, float y)
        {
            GameObject go = Ui.Make(name, parent);
            go.transform.localPosition = new Vector3(x, y, 0f);
            go.AddComponent<Image>();
            return go.transform;
        }
    }
}
