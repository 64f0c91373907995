using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Confirmation dialog. It destroys itself when either button is clicked.
/// </summary>
public class CanvasConfirmation : MonoBehaviour
{
    public TextMeshProUGUI TextDescription;
    public Button YesButton;
    public Button NoButton;

    private void Awake()
    {
        // Panels shown without Initialize (the no-ad panel) still close on a click.
        YesButton.onClick.AddListener(Hide);
        NoButton.onClick.AddListener(Hide);
    }

    /// <summary>
    /// No is shown only when there is a yes action to refuse; a null action is not run.
    /// </summary>
    public void Initialize(string description, UnityAction actionYes = null, UnityAction actionNo = null)
    {
        TranslationBase.SetText(TextDescription, description);
        NoButton.gameObject.SetActive(actionYes != null);

        if (actionYes != null)
        {
            YesButton.onClick.AddListener(actionYes);
        }

        if (actionNo != null)
        {
            NoButton.onClick.AddListener(actionNo);
        }
    }

    public void Hide()
    {
        Destroy(gameObject);
    }
}
