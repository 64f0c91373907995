/*
 * View for a map node that holds its node, the next views and the links; SetOff switches its image
 * to the Off state and tints it grey.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocationNodeView : MonoBehaviour
{
    [HideInInspector]
    public List<LocationNodeView>   NextNodes;
    [HideInInspector]
    public List<GameObject>         Links;
    public LocationNode             Node;

    public void SetOff()
    {
        GetComponent<UIImageSwitch>().SetState("Off");
        GetComponent<Image>().color = Color.grey;
    }
}
