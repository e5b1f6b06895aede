// Stands in for the engine's pointer input module: delivers the host's clicks and hovers
// (Runner.Click / Enter / Exit) to the handler interfaces of the objects under the pointer.
using System;

namespace UnityEngine.EventSystems
{
    internal static class Pointer
    {
        // Calls every enabled component of go that implements T; false if there was none.
        internal static bool Execute<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            if (!go)
                return false;
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is T) || c.m_Destroyed || (c is Behaviour && !((Behaviour)c).isActiveAndEnabled))
                    continue;
                any = true;
                try
                {
                    call((T)(object)c);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return any;
        }

        // The nearest object from target up through its parents with an enabled component implementing T.
        static GameObject Handler<T>(GameObject target) where T : IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.m_Components)
                    if (c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled))
                        return t.gameObject;
            return null;
        }

        static void Send<T>(GameObject target, Action<T> call) where T : IEventSystemHandler
        {
            if (target.activeInHierarchy)
                Execute(Handler<T>(target), call);
        }

        internal static void Click(GameObject target, PointerEventData.InputButton button)
        {
            if (!target || !target.activeInHierarchy)
            {
                Debug.LogError("Click: " + (target ? target.name : "null") + " is not an active object.");
                return;
            }
            Vector3 p = target.transform.position;
            Input.mousePosition = p;
            Input.Click((int)button);
            EventSystem es = EventSystem.current;
            PointerEventData data = new PointerEventData(es) { button = button, position = new Vector2(p.x, p.y) };
            // Pressing anything but the selected object clears the selection (a Selectable selects itself on pointer down).
            if (es != null && Handler<ISelectHandler>(target) != es.currentSelectedGameObject)
                es.SetSelectedGameObject(null, data);
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }

        // Enter and exit go to the target and each of its parents.
        internal static void Enter(GameObject target)
        {
            Hover<IPointerEnterHandler>(target, (h, d) => h.OnPointerEnter(d));
        }

        internal static void Exit(GameObject target)
        {
            Hover<IPointerExitHandler>(target, (h, d) => h.OnPointerExit(d));
        }

        static void Hover<T>(GameObject target, Action<T, PointerEventData> call) where T : IEventSystemHandler
        {
            if (!target || !target.activeInHierarchy)
                return;
            Vector3 p = target.transform.position;
            Input.mousePosition = p;
            PointerEventData data = new PointerEventData(EventSystem.current) { position = new Vector2(p.x, p.y) };
            for (Transform t = target.transform; t != null; t = t.parent)
                Execute<T>(t.gameObject, h => call(h, data));
        }
    }
}
