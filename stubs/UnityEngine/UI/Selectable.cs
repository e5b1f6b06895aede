// Stands in for the engine's UI Selectable (interactable, explicit navigation, selection on pointer down) and Navigation.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct Navigation
    {
        public Selectable selectOnUp;
        public Selectable selectOnDown;
        public Selectable selectOnLeft;
        public Selectable selectOnRight;
    }

    /// <summary>
    /// Unity moves the visual selection state on select and deselect; here OnSelect and OnDeselect
    /// do nothing.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, ISelectHandler, IDeselectHandler
    {
        public bool interactable { get; set; } = true;

        // Only explicit neighbours: a FindSelectableOn* without one set returns null.
        public Navigation navigation { get; set; }

        public Selectable FindSelectableOnUp() { return navigation.selectOnUp; }

        public Selectable FindSelectableOnDown() { return navigation.selectOnDown; }

        public Selectable FindSelectableOnLeft() { return navigation.selectOnLeft; }

        public Selectable FindSelectableOnRight() { return navigation.selectOnRight; }

        public virtual void Select()
        {
            if (EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && interactable && isActiveAndEnabled)
                Select();
        }

        public virtual void OnSelect(BaseEventData eventData) { }

        public virtual void OnDeselect(BaseEventData eventData) { }
    }
}
