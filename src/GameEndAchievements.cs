using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The end-of-run panel of the adventure's achievements, won or failed.
/// </summary>
public class GameEndAchievements : MonoBehaviour
{
    private List<GameObject> m_items = new List<GameObject>();

    public void Initialize(out int gemsWon)
    {
        throw new NotImplementedException();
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
