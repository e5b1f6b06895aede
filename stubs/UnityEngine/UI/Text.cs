// Stands in for the engine's UI Text: holds its string and alignment.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public TextAnchor alignment { get; set; }
    }
}
