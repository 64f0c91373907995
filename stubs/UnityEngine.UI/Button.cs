// Stand-in for Unity UI's Button: onClick, and Click() (not Unity API) for a player's tap.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        public void Click()
        {
            if (!gameObject.activeInHierarchy || !interactable)
                return;
            for (Transform parent = transform; parent != null; parent = parent.parent)
            {
                CanvasGroup group = parent.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable)
                    return;
            }
            onClick.Invoke();
        }
    }
}
