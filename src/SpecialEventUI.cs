using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the active special effect (one icon per effect type) and the fights left, for a while.
/// </summary>
public class SpecialEventUI : MonoBehaviour
{
    public TextMeshProUGUI TextRemainingFight;
    public GameObject[] EffectIcons;
    public float Duration = 2f;

    public IEnumerator Show(int remainingFight, int type)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < EffectIcons.Length; i++)
        {
            EffectIcons[i].SetActive(i == type);
        }
        TextRemainingFight.text = remainingFight.ToString();
        yield return new WaitForSeconds(Duration);
        gameObject.SetActive(false);
    }
}
