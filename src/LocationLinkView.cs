/*
 * Component that carries a single Visited flag for a link game object.
 */
using UnityEngine;

public class LocationLinkView : MonoBehaviour
{
    public bool Visited;
}
