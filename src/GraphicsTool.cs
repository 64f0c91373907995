using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tints a UI object's graphics grey (disabled look) and back; the TextBlack forms leave its
/// texts black.
/// </summary>
public static class GraphicsTool
{
    public static void DarkenUI(GameObject go)
    {
        Tint(go, Color.grey, true);
    }

    public static void LightenUI(GameObject go)
    {
        Tint(go, Color.white, true);
    }

    public static void DarkenUITextBlack(GameObject go)
    {
        Tint(go, Color.grey, false);
    }

    public static void LightenUITextBlack(GameObject go)
    {
        Tint(go, Color.white, false);
    }

    private static void Tint(GameObject go, Color color, bool texts)
    {
        foreach (Graphic graphic in go.GetComponentsInChildren<Graphic>())
        {
            if (texts || !(graphic is TMP_Text))
                graphic.color = color;
        }
    }
}
