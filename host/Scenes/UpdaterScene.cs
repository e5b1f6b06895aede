using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The updater, CasinoVersionCheck, a program of its own: the host builds this scene when it
    /// is started with one argument. The message box with the progress slider and its texts, and
    /// the OK, Retry and Cancel buttons.
    /// </summary>
    public static class UpdaterScene
    {
        public const string Name = "CasinoVersionCheck";

        public static void Build()
        {
            FrameContext.Install();
            // Unity's runtime has the IBM437 code page DotNetZip reads entry names in; .NET has it on request.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            GameObject canvas = Ui.Make("Canvas", null);
            canvas.AddComponent<Canvas>();
            GameObject msgBox = Ui.Make("MsgBox", canvas.transform);
            CasinoVersionCheck check = canvas.AddComponent<CasinoVersionCheck>();
            check.m_msgBox = msgBox;
            Ui.Label("Title", msgBox.transform, "Casino Update");
            check.m_downloadMsgText = Ui.Label("DownloadMsg", msgBox.transform, "");
            Slider slider = Ui.Make("ProgressBar", msgBox.transform).AddComponent<Slider>();
            slider.maxValue = 100;
            check.m_progressBar = slider;
            check.m_fillImage = Ui.Make("Fill", slider.transform).AddComponent<Image>();
            check.m_progressText = Ui.Label("ProgressText", msgBox.transform, "");
            check.m_okBUtton = Ui.Button("OK", msgBox.transform, "OK", check.OkToQuit);
            check.m_redownload = Ui.Button("Retry", msgBox.transform, "Retry", check.ReDownload);
            Ui.Button("Cancel", msgBox.transform, "Cancel", check.CancelDownload);
        }

        /// <summary>
        /// The player's main-thread context: what is posted to it (here the download's progress
        /// and completion events) runs in the frames, in order, as in Unity.
        /// </summary>
        sealed class FrameContext : SynchronizationContext
        {
            static readonly ConcurrentQueue<(SendOrPostCallback, object)> s_posted = new ConcurrentQueue<(SendOrPostCallback, object)>();
            static bool s_ticking;

            public static void Install()
            {
                SetSynchronizationContext(new FrameContext());
                if (!s_ticking)
                {
                    s_ticking = true;
                    Runner.Tick += Run;
                }
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                s_posted.Enqueue((d, state));
            }

            static void Run()
            {
                (SendOrPostCallback, object) call;
                while (s_posted.TryDequeue(out call))
                {
                    call.Item1(call.Item2);
                }
            }
        }
    }
}
