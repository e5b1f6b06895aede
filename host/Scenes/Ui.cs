using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// What the scene builders share: UI objects made the way a scene file holds them, clicks wired
    /// to the scripts' public handlers, and prefabs kept as inactive templates.
    /// </summary>
    public static class Ui
    {
        static GameObject s_prefabs;

        /// <summary>
        /// A UI object under parent (a root when parent is null).
        /// </summary>
        public static GameObject Make(string name, Transform parent)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        public static Text Label(string name, Transform parent, string text)
        {
            Text label = Make(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// A button with a child label (none when label is null).
        /// </summary>
        public static Button Button(string name, Transform parent, string label)
        {
            GameObject go = Make(name, parent);
            go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            if (label != null)
            {
                Label("Label", go.transform, label);
            }
            return button;
        }

        /// <summary>
        /// A button calling handler, a method of a script (a method group, so that a copied button
        /// calls the copy's script when the script is part of the copy).
        /// </summary>
        public static Button Button(string name, Transform parent, string label, UnityAction handler)
        {
            Button button = Button(name, parent, label);
            button.onClick.AddListener(handler);
            return button;
        }

        /// <summary>
        /// A button calling handler with an object argument, as a scene file stores such a call.
        /// </summary>
        public static Button Button<T>(string name, Transform parent, string label, UnityAction<T> handler, T argument) where T : Object
        {
            Button button = Button(name, parent, label);
            OnClick(button, handler, argument);
            return button;
        }

        public static void OnClick<T>(Button button, UnityAction<T> handler, T argument)
        {
            PersistentCall call = button.gameObject.AddComponent<PersistentCall>();
            call.target = (Object)handler.Target;
            call.method = handler.Method;
            call.argument = argument;
            button.onClick.AddListener(call.Call);
        }

        /// <summary>
        /// A field the player types into; the on-screen keyboard serves Alphanumeric and Password
        /// fields up to their characterLimit.
        /// </summary>
        public static InputField Field(string name, Transform parent, InputField.ContentType contentType, int characterLimit)
        {
            GameObject go = Make(name, parent);
            go.AddComponent<Image>();
            InputField field = go.AddComponent<InputField>();
            field.contentType = contentType;
            field.characterLimit = characterLimit;
            return field;
        }

        /// <summary>
        /// A level selector's Level1.. buttons calling levels, their Min1.. and Max1.. labels, and Back.
        /// </summary>
        public static void Levels(Transform selector, UnityAction back, params UnityAction[] levels)
        {
            for (int i = 1; i <= levels.Length; i++)
            {
                Button("Level" + i, selector, "Level " + i, levels[i - 1]);
            }
            for (int i = 1; i <= levels.Length; i++)
            {
                Label("Min" + i, selector, "");
                Label("Max" + i, selector, "");
            }
            Button("Back", selector, "Back", back);
        }

        /// <summary>
        /// A chip toggle prefab, named by its value as the chip scripts parse it.
        /// </summary>
        public static Toggle ChipToggle(string value)
        {
            GameObject go = Prefab(value);
            go.AddComponent<Image>();
            Toggle toggle = go.AddComponent<Toggle>();
            Label("Label", go.transform, value);
            return toggle;
        }

        /// <summary>
        /// Blank placeholder sprites.
        /// </summary>
        public static Sprite[] Sprites(int count)
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++)
            {
                sprites[i] = new Sprite();
            }
            return sprites;
        }

        /// <summary>
        /// The auto play window (AutoSpinControler): the Auto button, the window with the count field and the Start and
        /// Stop buttons, and the count-down label.
        /// </summary>
        public static AutoSpinControler AutoPlay(Transform parent)
        {
            AutoSpinControler auto = Make("AutoPlay", parent).AddComponent<AutoSpinControler>();
            auto.auto = Button("Auto", auto.transform, "Auto", auto.OnClickAuto);
            auto.window = Make("AutoWindow", auto.transform);
            auto.count = Field("AutoCount", auto.window.transform, InputField.ContentType.Standard, 3);
            auto.start = Button("AutoStart", auto.window.transform, "Start");
            auto.stop = Button("AutoStop", auto.window.transform, "Stop");
            auto.countDown = Label("AutoCountDown", auto.transform, "").gameObject;
            auto.window.SetActive(false);
            return auto;
        }

        /// <summary>
        /// A history row's detail prefab: Panel with Header (title, transaction id), Columns and Scroll/Content
        /// for the bet rows; Close.
        /// </summary>
        public static GameObject HistoryDetailPrefab()
        {
            GameObject detail = Prefab("HistoryDetail");
            Transform panel = Make("Panel", detail.transform).transform;
            Transform header = Make("Header", panel).transform;
            Label("Title", header, "");
            Label("TransactionId", header, "");
            Make("Columns", panel);
            Make("Content", Make("Scroll", panel).transform);
            Button("Close", detail.transform, "Close", detail.AddComponent<CloseScript>().CloseButtonClick);
            return detail;
        }

        /// <summary>
        /// The root of a prefab: an active object under one inactive holder that outlives scene
        /// loads, as an asset does. Instantiate copies it as an active object.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            if (!s_prefabs)
            {
                s_prefabs = new GameObject("Prefabs");
                s_prefabs.SetActive(false);
                Object.DontDestroyOnLoad(s_prefabs);
            }
            return Make(name, s_prefabs.transform);
        }
    }

    /// <summary>
    /// A click's call with an argument: a target and an object argument inside a copied hierarchy
    /// point into the copy.
    /// </summary>
    public class PersistentCall : MonoBehaviour
    {
        public Object target;
        public MethodInfo method;
        public object argument;

        public void Call()
        {
            method.Invoke(target, new object[] { argument });
        }
    }
}
