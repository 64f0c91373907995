/*
 * Controls a full-screen CanvasGroup that snaps to black and fades out.
 */
using UnityEngine;

/// <summary>
/// Black screen that hides scene changes.
/// </summary>
public class CanvasLoading : MonoBehaviour
{
    public static CanvasLoading Instance;

    public CanvasGroup Group;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SetBlack()
    {
        Group.alpha = 1f;
    }

    public void UnFade(float time)
    {
        // LeanTween animates alpha from its current value to 0 over time seconds, so SetBlack
        // should come first for a full fade.
        LeanTween.alphaCanvas(Group, 0f, time);
    }
}
