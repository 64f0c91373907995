/*
 * Fills the tutorial guard's message text and picks a guard face.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial guard's message (prefab UI/CanvasTutoMessage).
/// </summary>
public class CanvasTutoMessage : MonoBehaviour
{
    public Image GuardImage;
    public TextMeshProUGUI TextMessage;

    public void Initialize(string message, GuardExpression expression)
    {
        TranslationBase.SetTextAlreadyTranslated(TextMessage, message);
        // The sprite name joins "Guard" and the expression's enum name, for example "GuardOhNo".
        GuardImage.sprite = new Sprite { name = "Guard" + expression };
    }
}
