// Stand-in for UnityEngine.UI.Text: a UI label; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }
}
