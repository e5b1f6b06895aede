using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// "Scratch" (MenuScript.strLevelScratch): the canvas with ScratchMainScript, its buy, history and
    /// info buttons and texts, the card with its cover (Scratch), and the auto play window.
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

            // The card: its number under the cover that a press scratches.
            GameObject card = Ui.Make("Card", t);
            card.AddComponent<Image>();
            Scratch scratch = card.AddComponent<Scratch>();
            scratch.cover = Ui.Make("Cover", card.transform).AddComponent<RawImage>();

            AutoSpinControler auto = Ui.Make("AutoPlay", t).AddComponent<AutoSpinControler>();
            auto.auto = Ui.Button("Auto", auto.transform, "Auto", auto.OnClickAuto);
            auto.window = Ui.Make("AutoWindow", auto.transform);
            auto.count = Ui.Field("AutoCount", auto.window.transform, InputField.ContentType.Standard, 3);
            auto.start = Ui.Button("AutoStart", auto.window.transform, "Start");
            auto.stop = Ui.Button("AutoStop", auto.window.transform, "Stop");
            auto.countDown = Ui.Label("AutoCountDown", auto.transform, "").gameObject;
            auto.window.SetActive(false);
        }
    }
}
