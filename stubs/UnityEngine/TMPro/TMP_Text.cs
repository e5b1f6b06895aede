// Stands in for the TMP_Text text component: holds its text.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        private string m_text = "";

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }
    }
}
