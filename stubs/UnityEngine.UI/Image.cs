// Stand-in for Unity UI's Image: keeps its sprite and fill amount and draws nothing.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize()
        {
        }
    }
}
