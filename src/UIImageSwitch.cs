using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives the Image the sprite of a named state ("Base", "Off").
/// </summary>
public class UIImageSwitch : MonoBehaviour
{
    public List<string> States = new List<string> { "Base", "Off" };
    public List<Sprite> Sprites = new List<Sprite> { new Sprite(), new Sprite() };

    public void SetState(string state)
    {
        GetComponent<Image>().sprite = Sprites[States.IndexOf(state)];
    }
}
