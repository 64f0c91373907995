/*
 * A map-choice button that labels itself with a location node's type name and, when clicked,
 * passes that node to the callback supplied by InitializeLocation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseLocationButton : MonoBehaviour
{
    public Image ImageLocation;
    public Text TextLocation;

    public LocationNode Node;
    public System.Action<LocationNode> ClickNode;

    public void InitializeLocation(LocationNode locationNode, System.Action<LocationNode> clickAction)
    {
        TextLocation.text = locationNode.Type.ToString();
        Node = locationNode;
        ClickNode = clickAction;
    }

    public void Click()
    {
        ClickNode(Node);
    }
}
