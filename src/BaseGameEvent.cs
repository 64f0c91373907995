using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// What happens when the player reaches a route map location.
/// </summary>
public abstract class BaseGameEvent
{
    /// <summary>
    /// Starts the location when the player reaches it.
    /// </summary>
    public abstract void StartEvent(GameHistoryManager history);

    /// <summary>
    /// The text shakes and flashes red, then gets its colour and place back.
    /// </summary>
    public static IEnumerator TextErrorAnim(TextMeshProUGUI text, float intensity, Color baseColor)
    {
        Vector3 position = text.transform.localPosition;
        text.color = Color.red;
        for (float time = 0f; time < 0.3f; time += Time.deltaTime)
        {
            text.transform.localPosition = position + new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), 0f);
            yield return null;
        }
        text.transform.localPosition = position;
        text.color = baseColor;
    }
}
