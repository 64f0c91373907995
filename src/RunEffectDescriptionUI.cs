/*
 * Holds the run effect a UI element describes.
 */
using UnityEngine;

public class RunEffectDescriptionUI : MonoBehaviour
{
    public RunEffectDescription Description;
}
