using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Host.Scenes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The start: plays the player's part. It registers the scene builders, builds the first scene,
    /// runs frames in real time and takes typed commands from standard input, one a line:
    /// click NAME, rclick NAME, type NAME TEXT, key KEYCODE, wait SECONDS, show, quit.
    /// </summary>
    public static class Program
    {
        const float FrameSeconds = 1f / 30f;

        public static int Main(string[] args)
        {
            PutBrowserOnPath();
            RegisterScenes();
            // With one argument the host starts the updater instead of the terminal.
            Runner.LoadFirstScene(args.Length == 1 ? UpdaterScene.Name : LoginScene.Name);

            BlockingCollection<string> commands = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    commands.Add(line);
                }
            });
            reader.IsBackground = true;
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            double last = 0, waitUntil = 0;
            while (!Runner.QuitRequested)
            {
                string line;
                if (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out line))
                {
                    waitUntil = clock.Elapsed.TotalSeconds + Run(line);
                }
                double now = clock.Elapsed.TotalSeconds;
                Runner.Frame((float)(now - last));
                last = now;
                double sleep = last + FrameSeconds - clock.Elapsed.TotalSeconds;
                if (sleep > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(sleep));
                }
            }
            return 0;
        }

        /// <summary>
        /// Every scene that has a builder; a scene without one loads as an empty scene of its name.
        /// The first registered is build index 0.
        /// </summary>
        public static void RegisterScenes()
        {
            Runner.RegisterScene(LoginScene.Name, LoginScene.Build);
            Runner.RegisterScene(LoginScene.ThreeDice, ThreeDiceScene.Build);
            Runner.RegisterScene(LoginScene.Scratch, ScratchScene.Build);
            Runner.RegisterScene(LoginScene.DoubleJP, DoubleJPScene.Build);
            Runner.RegisterScene(UpdaterScene.Name, UpdaterScene.Build);
            Runner.RegisterScene(LoginScene.Keno, KenoScene.Build);
            Runner.RegisterScene(LoginScene.Baccarat, BaccaratScene.Build);
            Runner.RegisterScene(LoginScene.AndarBahar, AndarBaharScene.Build);
            Runner.RegisterScene(LoginScene.FunAB, FunAndarBaharScene.Build);
            Runner.RegisterScene(LoginScene.Roulette, RouletteScene.BuildEuropean);
            Runner.RegisterScene(LoginScene.AmericanRoulette, RouletteScene.BuildAmerican);
            Runner.RegisterScene(LoginScene.Triple, TripleScene.BuildTriple);
            Runner.RegisterScene(LoginScene.TrippleJP, TripleScene.BuildTrippleJP);
            Runner.RegisterScene(LoginScene.Matka, MatkaScene.Build);
            Runner.RegisterScene(LoginScene.SingleTargetJP, SingleTargetScene.BuildJackpot);
            Runner.RegisterScene(LoginScene.SingleTarget, SingleTargetScene.Build);
            Runner.RegisterScene(LoginScene.FunTarget, FunTargetScene.Build);
            Runner.RegisterScene(LoginScene.Derby, DerbyScene.Build);
            Runner.RegisterScene(DerbyRaceScene.Name, DerbyRaceScene.Build);
            Runner.RegisterScene(LoginScene.ElsalixRoulette, ElsalixRouletteScene.Build);
        }

        /// <summary>
        /// The report page opens in "firefox": the stand-in in stubs/Browser goes first on PATH.
        /// </summary>
        static void PutBrowserOnPath()
        {
            for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
            {
                string browser = Path.Combine(dir, "stubs", "Browser");
                if (Directory.Exists(browser))
                {
                    Environment.SetEnvironmentVariable("PATH", browser + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
                    return;
                }
            }
        }

        /// <summary>
        /// Runs one typed command; returns the seconds to wait before the next one.
        /// </summary>
        static double Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                return 0;
            }
            Console.WriteLine("> " + line);
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "click":
                case "rclick":
                    {
                        GameObject target = Find(rest);
                        if (target != null)
                        {
                            Runner.Click(target, verb == "click" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right);
                        }
                        break;
                    }
                case "type":
                    {
                        int split = rest.IndexOf(' ');
                        GameObject target = Find(split < 0 ? rest : rest.Substring(0, split));
                        InputField field = target != null ? target.GetComponentInParent<InputField>() : null;
                        if (field != null)
                        {
                            Type(field, split < 0 ? string.Empty : rest.Substring(split + 1));
                        }
                        else if (target != null)
                        {
                            Console.WriteLine("not an input field: " + rest);
                        }
                        break;
                    }
                case "key":
                    {
                        KeyCode key;
                        if (Enum.TryParse(rest, out key))
                        {
                            Runner.PressKey(key);
                        }
                        else
                        {
                            Console.WriteLine("no key " + rest);
                        }
                        break;
                    }
                case "wait":
                    {
                        double seconds;
                        if (double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        {
                            return seconds;
                        }
                        Console.WriteLine("wait SECONDS");
                        break;
                    }
                case "show":
                    Show();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("commands: click NAME, rclick NAME, type NAME TEXT, key KEYCODE, wait SECONDS, show, quit");
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Types text into the field as a player does: the field is selected, each character goes
        /// through onValidateInput when it is set (a '\0' is dropped), and onEndEdit ends the edit.
        /// The text replaces what the field held. A text ending in a newline ("\n" typed as such)
        /// ends the edit with Enter: onEndEdit comes in the next frame, while the key is down.
        /// </summary>
        public static void Type(InputField field, string text)
        {
            bool enter = text.EndsWith("\n") || text.EndsWith("\\n");
            text = enter ? text.Substring(0, text.Length - (text.EndsWith("\n") ? 1 : 2)) : text;
            field.ActivateInputField();
            field.text = string.Empty;
            foreach (char c in text)
            {
                char added = field.onValidateInput != null ? field.onValidateInput(field.text, field.text.Length, c) : c;
                if (added != '\0')
                {
                    field.text += added;
                }
            }
            if (enter)
            {
                Runner.PressKey(KeyCode.Return);
                Runner.After(0f, () => field.onEndEdit.Invoke(field.text));
                return;
            }
            field.onEndEdit.Invoke(field.text);
        }

        /// <summary>
        /// An active object by name or path (as GameObject.Find), else by its name without
        /// trailing blanks (the game buttons take their lt_code as name), else the object of an
        /// active Text showing name, without trailing blanks (the menu groups' buttons are all
        /// copies of one prefab).
        /// </summary>
        public static GameObject Find(string name)
        {
            GameObject found = GameObject.Find(name);
            if (found == null)
            {
                foreach (GameObject go in ActiveObjects())
                {
                    if (go.name.TrimEnd(' ', '\0') == name)
                    {
                        return go;
                    }
                }
                foreach (GameObject go in ActiveObjects())
                {
                    Text text = go.GetComponent<Text>();
                    if (text != null && text.isActiveAndEnabled && text.text.TrimEnd(' ', '\0') == name)
                    {
                        return go;
                    }
                }
                Console.WriteLine("no active object " + name);
            }
            return found;
        }

        /// <summary>
        /// The active scene's name, then every active Text as "path: text".
        /// </summary>
        public static void Show()
        {
            Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            foreach (GameObject go in ActiveObjects())
            {
                Text text = go.GetComponent<Text>();
                if (text != null && text.isActiveAndEnabled)
                {
                    Console.WriteLine(PathOf(go.transform) + ": " + text.text.TrimEnd('\0').Replace("\n", "\\n"));
                }
            }
        }

        static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject root in Runner.Roots())
            {
                if (!root.activeSelf)
                {
                    continue;
                }
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    yield return t.gameObject;
                }
            }
        }

        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }
    }
}
