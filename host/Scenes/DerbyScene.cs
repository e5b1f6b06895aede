using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "Derby" (MenuScript.strLevelDerby): the betting canvas with the main pick (first, second and
    /// third toggles, quantity, lucky pick, cart), the Next and Box schemes of the play mode, the
    /// scheme and advance windows, the last results and the history window (no auto play: AutoSpinControler has no
    /// Derby case and no Derby script reads it).
    /// </summary>
    public static class DerbyScene
    {
        /// <summary>
        /// The horses of a column of toggles: toggle i is horse i + 1, the tenth is "Z".
        /// </summary>
        static readonly string[] Horses = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "Z" };

        /// <summary>
        /// The lucky pick buttons, named by the count they pick; the seventh is hidden for the
        /// sequence scheme (72 cells).
        /// </summary>
        static readonly string[] LuckyPickCounts = { "5", "10", "20", "30", "40", "50", "90" };

        public static void Build()
        {
            Ui.Make("EventSystem", null).AddComponent<EventSystem>();

            // The main script starts first (the table, play mode and history read it),
            // the table before the first row is added.
            GameObject canvas = Ui.Make("Canvas", null);
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<AudioSource>();
            Transform t = canvas.transform;
            DerbyMainScript main = canvas.AddComponent<DerbyMainScript>();
            DerbyCountDownScript countDown = canvas.AddComponent<DerbyCountDownScript>();
            main.noMoreThan10Bets = canvas.AddComponent<AudioSource>();
            main.pleaseEnterTheQuantity = canvas.AddComponent<AudioSource>();
            main.placeYourBets = canvas.AddComponent<AudioSource>();
            main.recycle = canvas.AddComponent<AudioSource>();
            main.mouseClick = canvas.AddComponent<AudioSource>();

            main.objServerTime = Ui.Label("ServerTime", t, "").gameObject;
            main.txtplayerid = Ui.Label("PlayerId", t, "");
            main.balanceText = Ui.Label("Balance", t, "");
            main.quantityText = Ui.Label("TotalQuantity", t, "");
            main.amountText = Ui.Label("TotalAmount", t, "");
            main.m_win = Ui.Label("Win", t, "");
            main.Overlay = Ui.Make("Overlay", t).AddComponent<Image>();
            main.winners = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                main.winners[i] = Ui.Make("Winner" + (i + 1), t).AddComponent<Image>();
            }

            // The last results: two fixed children, then one element (three jerseys) a draw.
            main.m_objectResultPanel = Ui.Make("Results", t);
            Ui.Label("Title", main.m_objectResultPanel.transform, "Results");
            Ui.Make("Header", main.m_objectResultPanel.transform);
            main.m_resultElement = Ui.Prefab("ResultElement");
            for (int i = 1; i <= 3; i++)
            {
                Ui.Make("Jersey" + i, main.m_resultElement.transform).AddComponent<Image>();
            }

            main.objPlay = Ui.Button("Play", t, "Play", main.Play).gameObject;
            main.objCountdownTimer = Ui.Make("Countdown", t);
            countDown.countDownText = main.objCountdownTimer.AddComponent<Text>();
            // Start adds the handlers of last bet and double up itself.
            main.m_lastBetButton = Ui.Button("LastBet", t, "Last bet");
            main.m_doubleUp = Ui.Button("DoubleUp", t, "Double");
            main.m_doubleUp.gameObject.SetActive(false);

            BuildFirstUI(main, t);
            BuildCart(t);
            BuildPlayMode(main, t);

            main.schemeWindow = Ui.Make("SchemeWindow", t);
            main.SchemeValueTexts = new Text[8];
            for (int i = 0; i < main.SchemeValueTexts.Length; i++)
            {
                main.SchemeValueTexts[i] = Ui.Label("Pay" + i, main.schemeWindow.transform, "");
            }
            Ui.Button("Close", main.schemeWindow.transform, "Close", main.SchemeWindowClose);
            main.schemeWindow.SetActive(false);
            main.advanceGameWindow = Ui.Make("AdvanceWindow", t);
            Ui.Button("Close", main.advanceGameWindow.transform, "Close", main.AdvanceGameWindowClose);
            main.advanceGameWindow.SetActive(false);

            main.m_topButtons = Ui.Make("TopButtons", t);
            Transform top = main.m_topButtons.transform;
            Ui.Button("Scheme", top, "Scheme", main.SchemeButtonClick);
            Ui.Button("Advance", top, "Advance", main.AdvanceGameButtonClick);
            Ui.Button("Exit", top, "Exit", main.ExitToLobby);
            BuildHistory(main, top);
        }

        // The main pick: a column of ten toggles (a group) for each place, the quantity, add to
        // cart, lucky pick, clear, and the buttons to the Next and Box schemes.
        static void BuildFirstUI(DerbyMainScript main, Transform t)
        {
            main.firstUI = Ui.Make("FirstUI", t);
            main.firstUI.AddComponent<DerbyFirstUIScript>();
            Transform f = main.firstUI.transform;
            main.firstToggleGroup = Column("First", f, out main.firstToggles);
            main.secondToggleGroup = Column("Second", f, out main.secondToggles);
            main.thirdToggleGroup = Column("Third", f, out main.thirdToggles);
            main.quantityInputField = Cell("Quantity", f, DerbyInputTypes.PositiveIntegersWithoutPreceding0, 4);
            Ui.Button("AddToCart", f, "Add", main.AddToCart);
            Ui.Button("LuckyPick", f, "LP", main.LPButtonClick);
            Ui.Button("ClearAll", f, "Clear", main.ClearAll);
            main.NextButton = Ui.Button("Next", f, "Next", main.NextButtonClick).gameObject;
            main.BoxButton = Ui.Button("Box", f, "Box", main.BoxButtonClick).gameObject;
        }

        static ToggleGroup Column(string name, Transform parent, out Toggle[] toggles)
        {
            ToggleGroup group = Ui.Make(name, parent).AddComponent<ToggleGroup>();
            group.allowSwitchOff = true;
            toggles = new Toggle[Horses.Length];
            for (int i = 0; i < Horses.Length; i++)
            {
                toggles[i] = Toggle(name + Horses[i], group.transform, group);
            }
            return group;
        }

        static Toggle Toggle(string name, Transform parent, ToggleGroup group)
        {
            GameObject go = Ui.Make(name, parent);
            go.AddComponent<Image>();
            Toggle toggle = go.AddComponent<Toggle>();
            toggle.group = group;
            Ui.Label("Label", go.transform, name);
            return toggle;
        }

        // A field that DerbyValidateInput filters.
        static InputField Cell(string name, Transform parent, DerbyInputTypes type, int characterLimit)
        {
            InputField field = Ui.Field(name, parent, InputField.ContentType.Standard, characterLimit);
            field.gameObject.AddComponent<DerbyValidateInput>().inputType = type;
            return field;
        }

        // The cart: DerbyTableScript finds "Viewport/Content"; the row prefab shows the play
        // option, the quantity, the amount and the three places' jerseys, and has a remove button
        // (DerbyRowScript wires it).
        static void BuildCart(Transform t)
        {
            DerbyTableScript table = Ui.Make("Cart", t).AddComponent<DerbyTableScript>();
            Ui.Make("Content", Ui.Make("Viewport", table.transform).transform);
            GameObject row = Ui.Prefab("CartRow");
            DerbyRowScript rowScript = row.AddComponent<DerbyRowScript>();
            rowScript.playOptionText = Ui.Label("PlayOption", row.transform, "");
            rowScript.quantityText = Ui.Label("Quantity", row.transform, "");
            rowScript.amountText = Ui.Label("Amount", row.transform, "");
            rowScript.removeButton = Ui.Button("Remove", row.transform, "X");
            rowScript.jerseyContainers = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                rowScript.jerseyContainers[i] = Ui.Make("Jersey" + (i + 1), row.transform).AddComponent<Image>();
            }
            table.tableRow = row;
        }

        // The play mode: the Next schemes (first and second, second and third, first and third:
        // 90 pairs; sequence: 72 orders a first horse; position: 30) and the Box schemes (120 boxes;
        // box combinations: 30 label and quantity pairs). The cells are tagged and named so that
        // ordering by name keeps the grid order; DerbyPlayModeScript wires its own buttons and
        // fields, and hides the grids once it has found them.
        static void BuildPlayMode(DerbyMainScript main, Transform t)
        {
            main.playModeGroup = Ui.Make("PlayMode", t);
            Transform p = main.playModeGroup.transform;
            DerbyPlayModeScript mode = main.playModeGroup.AddComponent<DerbyPlayModeScript>();
            main.playModeGroup.AddComponent<DerbyNavigation>();

            mode.toggleGroup1 = Ui.Make("NextSchemes", p).AddComponent<ToggleGroup>();
            mode._1st2ndPositionToggle = Toggle("FirstSecond", mode.toggleGroup1.transform, mode.toggleGroup1);
            mode._2nd3rdPositionToggle = Toggle("SecondThird", mode.toggleGroup1.transform, mode.toggleGroup1);
            mode._1st3rdPositionToggle = Toggle("FirstThird", mode.toggleGroup1.transform, mode.toggleGroup1);
            mode.sequenceToggle = Toggle("Sequence", mode.toggleGroup1.transform, mode.toggleGroup1);
            mode.positionToggle = Toggle("Position", mode.toggleGroup1.transform, mode.toggleGroup1);
            mode.toggleGroup2 = Ui.Make("BoxSchemes", p).AddComponent<ToggleGroup>();
            mode.boxToggle = Toggle("BoxToggle", mode.toggleGroup2.transform, mode.toggleGroup2);
            mode.boxCombToggle = Toggle("BoxCombinations", mode.toggleGroup2.transform, mode.toggleGroup2);

            mode.quantityInputField = Cell("LuckyPickQuantity", p, DerbyInputTypes.PositiveIntegersWithoutPreceding0, 4);
            mode.nextButton = Ui.Button("NextScheme", p, "Next");
            mode.boxButton = Ui.Button("BoxScheme", p, "Box");
            mode.mainButton = Ui.Button("Main", p, "Main");
            mode.luckyPick = Ui.Make("LuckyPicks", p);
            mode.luckyPickButtons = new Button[LuckyPickCounts.Length];
            for (int i = 0; i < LuckyPickCounts.Length; i++)
            {
                mode.luckyPickButtons[i] = Ui.Button(LuckyPickCounts[i], mode.luckyPick.transform, LuckyPickCounts[i]);
            }

            mode.controlGrid1To3Position = Ui.Make("Pairs", p);
            Grid(mode.controlGrid1To3Position.transform, 9, 10, "1st2nd3rdInputField", "1st2nd3rdText", out mode._1st2nd3rdPositionHorizontalInputFields, out mode._1st2nd3rdPositionVerticalInputFields);

            mode.controlGridSequence = Ui.Make("Sequences", p);
            ToggleGroup firsts = Ui.Make("SequenceFirst", mode.controlGridSequence.transform).AddComponent<ToggleGroup>();
            mode.sequenceToggles = new Toggle[Horses.Length];
            for (int i = 0; i < Horses.Length; i++)
            {
                mode.sequenceToggles[i] = Toggle("SequenceFirst" + Horses[i], firsts.transform, firsts);
            }
            mode.sequenceToggles[0].isOn = true;
            Grid(mode.controlGridSequence.transform, 8, 9, "SequenceInputField", "SequenceText", out mode.sequenceHorizontalInputFields, out mode.sequenceVerticalInputFields);

            mode.controlGridPosition = Ui.Make("Positions", p);
            mode.positionInputFields = new InputField[30];
            for (int i = 0; i < 30; i++)
            {
                Ui.Label("Label" + i, mode.controlGridPosition.transform, DerbyPlayModeScript.positionText[i]);
                mode.positionInputFields[i] = Cell(i.ToString("00"), mode.controlGridPosition.transform, DerbyInputTypes.PositiveIntegersWithoutPreceding0, 4);
            }

            mode.controlGridBox = Ui.Make("Boxes", p);
            Grid(mode.controlGridBox.transform, 10, 12, "BoxInputField", "BoxText", out mode.boxHorizontalInputFields, out mode.boxVerticalInputFields);

            // Box combinations: a horse label (three of 1-9 and Z) then its quantity, which opens
            // when the label is whole (DerbyValidateInput goes right from the label).
            mode.controlGridBoxCombinations = Ui.Make("BoxCombinationCells", p);
            InputField label = null;
            for (int i = 0; i < 60; i++)
            {
                InputField field = i % 2 == 0
                    ? Cell(i.ToString(), mode.controlGridBoxCombinations.transform, DerbyInputTypes.PositiveIntegersWithZCharacter, 3)
                    : Cell(i.ToString(), mode.controlGridBoxCombinations.transform, DerbyInputTypes.PositiveIntegersWithoutPreceding0, 4);
                field.gameObject.tag = "BoxCombinationsInputField";
                if (i % 2 == 1)
                {
                    field.interactable = false;
                    label.navigation = new Navigation { selectOnRight = field };
                    field.navigation = new Navigation { selectOnLeft = label };
                }
                label = field;
            }
        }

        // A grid of columns x rows cells named by index (sorted by name as the script sorts them),
        // each with a label; a fill field a column ("Horizontal") and a row ("Vertical"). The
        // arrow keys go to the neighbouring cell.
        static void Grid(Transform parent, int columns, int rows, string cellTag, string labelTag, out InputField[] columnFills, out InputField[] rowFills)
        {
            Transform labels = Ui.Make("Labels", parent).transform;
            Transform cells = Ui.Make("Cells", parent).transform;
            int count = columns * rows;
            string format = count > 100 ? "000" : "00";
            InputField[] grid = new InputField[count];
            for (int i = 0; i < count; i++)
            {
                Ui.Label(i.ToString(format), labels, "").gameObject.tag = labelTag;
                grid[i] = Cell(i.ToString(format), cells, DerbyInputTypes.PositiveIntegersWithoutPreceding0, 4);
                grid[i].gameObject.tag = cellTag;
            }
            for (int i = 0; i < count; i++)
            {
                grid[i].navigation = new Navigation
                {
                    selectOnLeft = i % columns > 0 ? grid[i - 1] : null,
                    selectOnRight = i % columns < columns - 1 ? grid[i + 1] : null,
                    selectOnUp = i >= columns ? grid[i - columns] : null,
                    selectOnDown = i + columns < count ? grid[i + columns] : null
                };
            }
            columnFills = new InputField[columns];
            Transform horizontal = Ui.Make("Horizontal", parent).transform;
            for (int i = 0; i < columns; i++)
            {
                columnFills[i] = Cell("Column" + i, horizontal, DerbyInputTypes.PositiveIntegersWithoutPreceding0, 4);
            }
            rowFills = new InputField[rows];
            Transform vertical = Ui.Make("Vertical", parent).transform;
            for (int i = 0; i < rows; i++)
            {
                rowFills[i] = Cell("Row" + i, vertical, DerbyInputTypes.PositiveIntegersWithoutPreceding0, 4);
            }
        }

        // The history window (HistoryTalmetec: "Panel", "Scrollbar", "Back/Panel/PanelHistoryList"
        // with the row template), its totals, and the detail popup the rows' TotalBet and TotalWin
        // open under "Canvas".
        static void BuildHistory(DerbyMainScript main, Transform top)
        {
            GameObject canvasHistory = Ui.Make("CanvasHistory", null);
            History history = canvasHistory.AddComponent<History>();
            Ui.Button("History", top, "History", history.OpenHistory);
            GameObject window = Ui.Make("HistoryWindow", canvasHistory.transform);
            history.objHistory = main.objHistory = window;
            history.recordesOn1Page = 5;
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

            GameObject popup = Ui.Prefab("HistoryDetail");
            Transform panel = Ui.Make("Panel", popup.transform).transform;
            Ui.Make("Columns", panel);
            Ui.Make("Content", Ui.Make("Scroll", panel).transform);
            Ui.Make("Footer", panel);
            Transform header = Ui.Make("Header", panel).transform;
            Ui.Label("Title", header, "");
            Ui.Label("TransactionId", header, "");
            Ui.Button("Close", popup.transform, "Close", popup.AddComponent<CloseScript>().CloseButtonClick);
            GameObject element = Ui.Prefab("HistoryDetailElement");
            element.AddComponent<Image>();
            Ui.Label("Bet", element.transform, "");
            Ui.Label("Amount", element.transform, "");

            GameObject row = Ui.Make("HistoryElement", list);
            foreach (string column in new[] { "OpeningBalance", "ClosingBalance", "PlayDraw", "TransactionID", "Date", "BalanceChange", "Result" })
            {
                Ui.Label(column, row.transform, "");
            }
            foreach (string column in new[] { "TotalBet", "TotalWin" })
            {
                GameObject go = Ui.Make(column, row.transform);
                DerbyHistoryDetailScript detail = go.AddComponent<DerbyHistoryDetailScript>();
                detail.boolWinTrans = column == "TotalWin";
                detail.objHistoryPopUp = popup;
                detail.objHistoryPopUpElement = element;
                go.AddComponent<Image>();
                go.AddComponent<Button>().onClick.AddListener(detail.OpenHistoryDetails);
                Ui.Label("Label", go.transform, "");
            }
            main.objElement = main.m_objElmentRc = row;
            row.SetActive(false);
            window.SetActive(false);
        }
    }
}
