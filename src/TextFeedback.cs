/*
 * Component that only holds a TextMeshPro reference and has no behaviour of its own.
 */
using TMPro;
using UnityEngine;

public class TextFeedback : MonoBehaviour
{
    public TextMeshPro Text;
}
