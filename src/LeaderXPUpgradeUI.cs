using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A leader's card on the end-of-run screen: level, life, attack and XP.
/// </summary>
public class LeaderXPUpgradeUI : MonoBehaviour
{
    public Image ImageXP;
    public TextMeshProUGUI TextLevel;
    public TextMeshProUGUI TextLife;
    public TextMeshProUGUI TextAttack;
    public TextMeshProUGUI TextXP;

    public void Initialize(LeaderInstance leader)
    {
        TranslationBase.SetTextAlreadyTranslated(TextLevel, leader.Level.ToString());
        TranslationBase.SetTextAlreadyTranslated(TextLife, ((int)leader.LifeMax).ToString());
        TranslationBase.SetTextAlreadyTranslated(TextAttack, ((int)leader.Attack).ToString());
        TranslationBase.SetTextAlreadyTranslated(TextXP, leader.XP.ToString());
    }

    /// <summary>
    /// The card drops in from a little above its place.
    /// </summary>
    public IEnumerator FallAnim()
    {
        float y = transform.localPosition.y;
        transform.SetLocalY(y + 30f);
        LeanTween.moveLocalY(gameObject, y, 0.2f).setEaseOutBounce();
        yield return new WaitForSeconds(0.2f);
    }

    public void LevelUpVisual()
    {
        LeanTween.scale(TextLevel.gameObject, Vector3.one * 1.5f, 0.15f).setEaseInOutSine().setLoopPingPong(1);
    }
}
