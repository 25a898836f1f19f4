// Stand-in for the engine's UnityEngine.UI.Text: a text label whose string is kept and listed on screen.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
