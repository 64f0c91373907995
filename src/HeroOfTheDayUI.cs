/*
 * Fills the hero-of-the-day panel for a leader type with its portrait, the spell description for
 * its class and capacity, and its class flag icon.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HeroOfTheDayUI : MonoBehaviour
{
    public TextMeshProUGUI TextContent;
    public TextMeshProUGUI TextTimer;
    public Image ImageLeader;
    public Image ImageFlagClass;

    public void Initialize(int leaderType)
    {
        GameTools.SetLeaderImage(ImageLeader, leaderType);

        LeaderData leader = LeaderInformations.Instance.GetLeaderFromType(leaderType);

        TextContent.text = HeroesTranslation.GetLeaderSpellDesc(leader.Class, leader.LeaderCapacity);

        ImageFlagClass.sprite = MainMenuScene.Instance.Datas.GetClassIcon(leader.Class);
    }
}
