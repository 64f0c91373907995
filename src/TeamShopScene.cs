/*
 * Builds the composition shop: one buy entry per known composition, sorted with
 * CompositionComparer and marked bought when already unlocked, plus a gem counter that is
 * refreshed after each purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class TeamShopScene : MonoBehaviour{


    public GameObject PrefabCompositionBuy;

    public Transform Content;

    public TextMeshProUGUI TextGem;

  

    // Use this for initialization
    void Start ()
    {
        TextGem.text = PlayerGameplay.Instance.Gems.ToString();
        // Sorts a copy so the shared composition list keeps its own order.
        List<CompositionInformation> datasInfo = new List<CompositionInformation>(CompositionInformations.Instance.CompositionInfos);
        datasInfo.Sort(new CompositionComparer());

        foreach (CompositionInformation data in datasInfo) {
            GameObject buyClass = Instantiate(PrefabCompositionBuy,Content);
            buyClass.GetComponent<CompositionBuyUI>().Initialize(OnBuy,data);
            if (PlayerGameplay.Instance.CompositionsUnlocked.Contains(data.ID)) {
                buyClass.GetComponent<CompositionBuyUI>().SetBought();
            }
        }
    }

    /// <summary>
    /// Passed to each buy entry as its callback; it only refreshes the gem text.
    /// </summary>
    public void OnBuy(CompositionInformation composition,Transform button) {
        TextGem.text = PlayerGameplay.Instance.Gems.ToString();
    }

    /// <summary>
    /// Go to team building.
    /// </summary>
    public void ClickGo()
    {
        SceneManager.LoadScene("TeamBuilding");
    }

    /// <summary>
    /// Go to menu.
    /// </summary>
    public void ClickHome()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
