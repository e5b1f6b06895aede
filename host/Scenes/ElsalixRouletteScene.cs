using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "ElsalixER" (MenuScript.strLevelElsalixRoulette): the level selector, and the table it opens:
    /// KERGAMEHOLDER with KERMainScript, the chips, the bet spots and the tier groups, the wheel and
    /// ball, the results list, the history with its row and detail templates, and the rules panel;
    /// SOUND MANAGER beside them.
    /// </summary>
    public static class ElsalixRouletteScene
    {
        /// <summary>
        /// The ball clip "Spin": a slow-down event each second, then the ball stops.
        /// </summary>
        const float SpinSeconds = 4f;

        static readonly string[] ChipNames = { "Chip1", "Chip2", "Chip5", "Chip10", "Chip50", "Chip100", "Chip500", "Chip1k", "Chip3k" };

        /// <summary>
        /// The pockets in wheel order; a tier group is a number with its two neighbours on each side.
        /// </summary>
        static readonly int[] Wheel = { 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35, 3, 26 };

        public static void Build()
        {
            GameObject sound = Ui.Make("SOUND MANAGER", null);
            sound.AddComponent<AudioSource>();
            KERSound kerSound = sound.AddComponent<KERSound>();
            kerSound.Result = new AudioClip[37];

            RouletteLevelSelector selector = Ui.Make("LevelSelector", null).AddComponent<RouletteLevelSelector>();
            Transform s = selector.transform;
            Ui.Label("Header", s, "Elsalix Roulette");
            Ui.Make("DrawType", s).AddComponent<Image>();
            selector.arrSprite = new Sprite[] { new Sprite(), new Sprite(), new Sprite() };
            Ui.Label("RLSBalance", s, "");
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

            GameObject canvas = Ui.Make("KERCanvas", null);
            canvas.AddComponent<Canvas>();
            selector.m_canvas = new GameObject[] { canvas };
            // Built inactive: the scripts wake when the level selector opens the table.
            canvas.SetActive(false);
            BuildTable(canvas.transform);
        }

        static void BuildTable(Transform t)
        {
            KERMainScript main = Ui.Make("KERGAMEHOLDER", t).AddComponent<KERMainScript>();
            main.balanceText = Ui.Label("Balance", t, "");
            main.totalBetText = Ui.Label("TotalBet", t, "");
            main.winText = Ui.Label("Win", t, "");
            main.TimerText = Ui.Label("Timer", t, "");
            main.ToolTipText = Ui.Label("ToolTip", t, "");
            main.HandIDText = Ui.Label("HandID", t, "");
            main.objPlay = Ui.Button("Play", t, "Play", main.Play).gameObject;
            Ui.Button("Clear", t, "Clear", main.ClearBet);
            Ui.Button("Repeat", t, "Repeat", main.LastBet);
            Ui.Button("Double", t, "Double", main.DoubleUp);
            main.DeleteToggle = Ui.Make("Delete", t).AddComponent<Toggle>();
            Ui.Button("Back", t, "Back", main.BackToMenu);

            // The chips: their child 0 holds the sprite a table chip of that value takes.
            Transform chips = Ui.Make("Chips", t).transform;
            main.Chips = new GameObject[ChipNames.Length];
            for (int i = 0; i < ChipNames.Length; i++)
            {
                GameObject chip = Ui.Make(ChipNames[i], chips);
                chip.AddComponent<Image>();
                chip.AddComponent<KERChipselect>();
                Ui.Make("ChipImage", chip.transform).AddComponent<Image>().sprite = new Sprite();
                main.Chips[i] = chip;
            }
            // A table chip: its sprite, its amount (child 0) and the delete mark (child 1).
            main.instantiateChip = Ui.Prefab("TableChip");
            main.instantiateChip.AddComponent<Image>();
            Ui.Label("Amount", main.instantiateChip.transform, "");
            Ui.Make("DeleteMark", main.instantiateChip.transform).AddComponent<Image>();
            Ui.Make("TableChipContainer", t);

            GameObject highlight = Ui.Make("HeightlightTableButtons", t);
            GameObject tierHighlight = Ui.Make("TierHeightlight", t);
            for (int n = 0; n < 37; n++)
            {
                Ui.Make(n.ToString(), highlight.transform).AddComponent<Image>().enabled = false;
                Ui.Make(n.ToString(), tierHighlight.transform).AddComponent<Image>().enabled = false;
            }

            // The bet spots, named "count,n1-n2-...": every straight-up, a split, the first dozen and
            // 1 to 18.
            Transform spots = Ui.Make("TableButtons", t).transform;
            for (int n = 0; n < 37; n++)
            {
                Spot(spots, new[] { n });
            }
            Spot(spots, new[] { 17, 20 });
            Spot(spots, Enumerable.Range(1, 12).ToArray());
            Spot(spots, Enumerable.Range(1, 18).ToArray());
            Transform tiers = Ui.Make("**FiveCombintonSeries**", t).transform;
            for (int k = 0; k < Wheel.Length; k++)
            {
                string name = string.Join("~", Enumerable.Range(k - 2, 5).Select(i => "1," + Wheel[(i + Wheel.Length) % Wheel.Length]));
                GameObject tier = Ui.Make(name, tiers);
                tier.tag = "Tiers";
                tier.AddComponent<Image>();
                KERTierClick click = tier.AddComponent<KERTierClick>();
                click.HightLightPanel = highlight;
                click.TierHightLightPanel = tierHighlight;
            }

            // The wheel: the clip "Spin" slows the ball and the inner wheel each second and ends
            // where the ball stops.
            Transform wheel = Ui.Make("Wheel", t).transform;
            main.Innerwheel = Ui.Make("InnerWheel", wheel);
            main.Innerwheel.AddComponent<Animator>();
            GameObject ball = Ui.Make("Ball", wheel);
            main.BallAnim = ball.AddComponent<Animator>();
            SppedChangeOnBallAndWheel speed = ball.AddComponent<SppedChangeOnBallAndWheel>();
            GameObject stop = Ui.Make("StopBall", wheel);
            stop.AddComponent<MeshRenderer>();
            KERStopball stopBall = stop.AddComponent<KERStopball>();
            for (int second = 1; second < SpinSeconds; second++)
            {
                main.BallAnim.AddEvent("Spin", second, speed.BallBoostSpeed);
            }
            main.BallAnim.AddEvent("Spin", SpinSeconds, stopBall.StopBall);

            // The results list: ten fixed slots (a number and its mark) and the latest result.
            KERResults results = Ui.Make("ResultsPanel", t).AddComponent<KERResults>();
            results.LatestResult = Ui.Label("LatestResult", results.transform, "");
            results.Results = Ui.Make("ResultList", results.transform);
            for (int i = 1; i <= 10; i++)
            {
                Text slot = Ui.Label("Slot" + i, results.Results.transform, "");
                Ui.Make("Mark", slot.transform).SetActive(false);
            }
            results.parent = Ui.Make("ResultRow", results.transform).transform;
            results.Prefab = Ui.Prefab("ResultElement");
            results.Prefab.AddComponent<Text>();
            results.Prefab.tag = "Result";

            BuildHistory(t, main);
            BuildRules(t);
        }

        static void Spot(Transform spots, int[] numbers)
        {
            GameObject go = Ui.Make(numbers.Length + "," + string.Join("-", numbers), spots);
            go.AddComponent<Image>();
            go.AddComponent<KERBetClick>();
        }

        // HISTORY: the list of rows (a template among them) and Close; a row's TotalBet and TotalWin
        // open the transaction's detail popup, which goes under HISTORY.
        static void BuildHistory(Transform t, KERMainScript main)
        {
            Ui.Button("History", t, "History", main.OpenHistory);
            main.HistoryPanel = Ui.Make("HISTORY", t);
            Transform panel = main.HistoryPanel.transform;
            Ui.Button("CloseHistory", panel, "Close", main.CloseHistory);
            main.HistoryRowParent = Ui.Make("HistoryList", panel).transform;
            main.HistoryRow = Ui.Make("HistoryRow", main.HistoryRowParent);

            GameObject popup = Ui.Prefab("HistoryDetail");
            foreach (string field in new[] { "Title", "TransactionID", "BetColumn", "PayColumn", "Date", "Time", "DrawTime" })
            {
                Ui.Label("Value", Ui.Make(field, popup.transform).transform, "");
            }
            Ui.Make("KERHistoryDetailsChildParent", popup.transform);
            Ui.Button("Close", popup.transform, "Close", popup.AddComponent<KERHistoryDetailsClose>().CloseButtonClick);
            GameObject element = Ui.Prefab("HistoryDetailElement");
            Ui.Label("Value", Ui.Make("Bet", element.transform).transform, "");
            Ui.Label("Value", Ui.Make("Amount", element.transform).transform, "");

            foreach (string column in new[] { "TransactionID", "PlayDraw", "TotalBet", "TotalWin", "Result" })
            {
                GameObject cell = Ui.Make(column, main.HistoryRow.transform);
                Ui.Label("Value", cell.transform, "");
                if (column == "TotalBet" || column == "TotalWin")
                {
                    cell.AddComponent<Image>();
                    KERHistroyTotalwinTotalBet detail = cell.AddComponent<KERHistroyTotalwinTotalBet>();
                    detail.boolWinTrans = column == "TotalWin";
                    detail.objHistoryPopUp = popup;
                    detail.objHistoryPopUpElement = element;
                }
            }
            main.HistoryRow.SetActive(false);
            main.HistoryPanel.SetActive(false);
        }

        // The rules panel: a title and three tabs, each a toggle with its page (child 1).
        static void BuildRules(Transform t)
        {
            GameObject rules = Ui.Make("RulePanel", t);
            KERRulePanel panel = rules.AddComponent<KERRulePanel>();
            ToggleGroup group = rules.AddComponent<ToggleGroup>();
            Ui.Label("Title", rules.transform, "Rules");
            for (int i = 1; i <= 3; i++)
            {
                GameObject tab = Ui.Make("Tab" + i, rules.transform);
                Toggle toggle = tab.AddComponent<Toggle>();
                toggle.group = group;
                int number = i;
                toggle.onValueChanged.AddListener(on => panel.ChangePanel(number));
                Ui.Label("Label", tab.transform, "Rules " + i);
                Ui.Label("Page", tab.transform, "Page " + i).gameObject.SetActive(false);
            }
            Ui.OnClick(Ui.Button("CloseRules", rules.transform, "Close"), rules.SetActive, false);
            Ui.OnClick(Ui.Button("Rules", t, "Rules"), rules.SetActive, true);
            rules.SetActive(false);
        }
    }
}
