// Stands in for the engine's UI Dropdown: only the caption Text that shows the chosen option.
namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public Text captionText { get; set; }
    }
}
