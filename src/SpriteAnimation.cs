using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Sprites frame by frame on its Image while enabled.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
    public Sprite[] Sprites = new Sprite[0];
    public float FrameDuration = 0.1f;

    private float m_time;

    private void Update()
    {
        if (Sprites.Length == 0)
        {
            return;
        }

        m_time += Time.deltaTime;
        GetComponent<Image>().sprite = Sprites[(int)(m_time / FrameDuration) % Sprites.Length];
    }
}
