/*
 * Sets up a yes/no tavern rest prompt with fixed translated texts and fixed price and heal labels;
 * each button closes the panel and then runs the optional action the caller passed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CanvasHealTavern : MonoBehaviour
{
	public TextMeshProUGUI Description;

	public TextMeshProUGUI TextHeal;

	public TextMeshProUGUI TextPrice;

	public Button YesButton;

	public TextMeshProUGUI YesText;

	public Button NoButton;

	public TextMeshProUGUI NoText;

	public void Initialize(UnityAction yesAction = null, UnityAction noAction = null)
	{
		Show();
		YesButton.gameObject.SetActive(value: true);
		NoButton.gameObject.SetActive(value: true);
		// Clearing the listeners first keeps repeated Initialize calls from stacking handlers.
		YesButton.onClick.RemoveAllListeners();
		NoButton.onClick.RemoveAllListeners();
		TranslationBase.SetText(YesText, "YES");
		TranslationBase.SetText(NoText, "NO");
		TranslationBase.SetText(Description, "TAVERN_REST_DESC");
		TranslationBase.SetTextAlreadyTranslated(TextPrice, "- 15");
		TranslationBase.SetTextAlreadyTranslated(TextHeal, "+ 40");
		// Hide is added first, but Unity's Destroy takes effect at the end of the frame, so the
		// caller's action added next still runs.
		YesButton.onClick.AddListener(Hide);
		NoButton.onClick.AddListener(Hide);
		if (yesAction != null)
		{
			YesButton.onClick.AddListener(yesAction);
		}
		if (noAction != null)
		{
			NoButton.onClick.AddListener(noAction);
		}
	}

	public void Show()
	{
		base.gameObject.SetActive(value: true);
	}

	public void Hide()
	{
		Object.Destroy(base.gameObject);
	}
}
