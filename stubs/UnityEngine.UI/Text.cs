// Stand-in for Unity UI's Text: keeps its text and draws nothing.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text;
    }
}
