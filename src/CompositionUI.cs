/*
 * Shows one composition as a list of translated class names and forwards its click to a selection
 * callback.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One composition offered in team building; its click selects it.
/// </summary>
public class CompositionUI : MonoBehaviour
{
    public Button Button;
    public TextMeshProUGUI TextClasses;

    public void Initialize(Action<CompositionInformation, Transform> onSelected, CompositionInformation info)
    {
        List<string> names = new List<string>();
        // Two Archers and a Support give the names of Archer, Archer and Support joined by ", ".
        foreach (HeroClass heroClass in info.Classes)
        {
            names.Add(HeroesTranslation.GetClassName(heroClass));
        }
        TranslationBase.SetTextAlreadyTranslated(TextClasses, string.Join(", ", names));

        // Clears earlier listeners, so reinitializing with a new composition does not also fire
        // the old one.
        Button.onClick.RemoveAllListeners();
        Button.onClick.AddListener(() => onSelected(info, transform));
    }
}
