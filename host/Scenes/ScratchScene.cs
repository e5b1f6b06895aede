using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "Scratch" (MenuScript.strLevelScratch): the canvas with ScratchMainScript, its buy, history,
    /// info and home buttons, its texts and balance, the card with its cover (Scratch), and the auto
    /// play window.
    /// </summary>
    public static class ScratchScene
    {
        // ScratchMainScript starts before AutoSpinControler, which reads mainScript.
        public static void Build()
        {
            GameObject canvas = Ui.Make("Canvas", null);
            canvas.AddComponent<Canvas>();
            Transform t = canvas.transform;
            ScratchMainScript main = canvas.AddComponent<ScratchMainScript>();
            main.buyButton = Ui.Button("Buy", t, "Buy", main.Play).gameObject;
            main.historyButton = Ui.Button("History", t, "History");
            main.infoButton = Ui.Button("Info", t, "Info");
            main.scratchNumberText = Ui.Label("ScratchNumber", t, "");
            main.tranText = Ui.Label("TranId", t, "");
            main.resultText = Ui.Label("Result", t, "");
            main.balanceText = Ui.Label("Balance", t, "");
            Ui.Button("Home", t, "Home", main.BackToMenu);

            // The card: its number under the cover that a press scratches.
            GameObject card = Ui.Make("Card", t);
            card.AddComponent<Image>();
            Scratch scratch = card.AddComponent<Scratch>();
            scratch.cover = Ui.Make("Cover", card.transform).AddComponent<RawImage>();

            Ui.AutoPlay(t);
        }
    }
}
