using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers run effects before team building; the chosen one goes to the linked scene.
/// </summary>
public class CanvasRunEffectSelection : MonoBehaviour
{
    public Button[] ChoiceButtons;
    public TextMeshProUGUI[] ChoiceTexts;

    private TeamBuildingScene m_scene;

    public void SetLinkedScene(TeamBuildingScene scene)
    {
        m_scene = scene;
    }

    /// <summary>
    /// Each button gets a different effect, drawn from the normal ones RunEffectManager describes (the
    /// hard-core effects are fixed and never offered).
    /// </summary>
    public void Initialize()
    {
        List<RunEffectDescription> effects = RunEffectManager.Instance.RunEffects.FindAll(d => d.Type < RunEffectType.HardCore1);

        for (int i = 0; i < ChoiceButtons.Length; i++)
        {
            int index = UnityEngine.Random.Range(0, effects.Count);
            int effect = (int)effects[index].Type;
            TranslationBase.SetText(ChoiceTexts[i], "RUN_EFFECT_" + effects[index].Type);
            effects.RemoveAt(index);

            ChoiceButtons[i].onClick.RemoveAllListeners();
            ChoiceButtons[i].onClick.AddListener(() => Choose(effect));
        }
    }

    private void Choose(int effect)
    {
        m_scene.SetRunEffects(new List<int> { effect });
        gameObject.SetActive(false);
    }
}
