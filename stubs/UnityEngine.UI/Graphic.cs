// Stand-in for Unity UI's Graphic: keeps its color and draws nothing.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            LeanTween.value(gameObject, a => color = new Color(color.r, color.g, color.b, a), color.a, alpha, duration)
                .setIgnoreTimeScale(ignoreTimeScale);
        }
    }
}
