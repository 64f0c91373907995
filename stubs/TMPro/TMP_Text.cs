// Stand-in for TextMesh Pro's TMP_Text: keeps its text and draws nothing.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text;
    }
}
