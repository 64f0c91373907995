using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-run panel of the adventure's achievements, won or failed.
/// </summary>
public class GameEndAchievements : MonoBehaviour
{
    public GameObject PrefabAchievement;
    public Sprite SpriteWon;
    public Sprite SpriteFailed;

    private List<GameObject> m_items = new List<GameObject>();

    /// <summary>
    /// One item per achievement of the current adventure, won unless failed during the run; the
    /// gems of those won are credited here and given back.
    /// </summary>
    public void Initialize(out int gemsWon)
    {
        gemsWon = 0;
        AdventureInformation adventure = AdventureManager.Instance.CurrentAdventure;
        foreach (AchievementType type in adventure.Achievements)
        {
            bool won = !AchievementsManager.Instance.FailedAchievements.Contains(type);
            GameObject item = Instantiate(PrefabAchievement, transform, false);
            item.GetComponent<Image>().sprite = won ? SpriteWon : SpriteFailed;
            TranslationBase.SetText(item.GetComponentInChildren<TextMeshProUGUI>(), "ACHIEVEMENT_" + type);
            m_items.Add(item);
            if (won)
            {
                gemsWon += adventure.AchievementGems;
            }
        }
        PlayerGameplay.Instance.AddGems(gemsWon);
    }

    public IEnumerator AchievementHideAnim(Action onHidden)
    {
        foreach (GameObject item in m_items)
        {
            LeanTween.scale(item, Vector3.zero, 0.2f);
        }
        yield return new WaitForSeconds(0.2f);
        onHidden();
    }
}
