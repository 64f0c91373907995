/*
 * Holds the current adventure and the names of the chapter backgrounds.
 */
using UnityEngine;

public class AdventureManager : MonoBehaviour
{
    public static AdventureManager Instance;

    // Two backgrounds per world, under Resources/Environments.
    public string[] ChapterBackground = { "Swamp", "SwampNight", "Snow", "SnowNight", "Desert", "DesertNight", "Cemetery", "CemeteryNight" };

    public AdventureInformation CurrentAdventure;

    /// <summary>
    /// The first instance becomes Instance; any later one destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
