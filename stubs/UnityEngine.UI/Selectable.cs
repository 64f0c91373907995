// Stand-in for Unity UI's Selectable: the interactable flag and the target image.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public Image image => GetComponent<Image>();
    }
}
