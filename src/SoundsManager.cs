using UnityEngine;

/// <summary>
/// There is no audio device here: it keeps the current music and logs what it plays.
/// </summary>
public static class SoundsManager
{
    public static string CurrentMusic;

    public static void PlayMusic(string music, bool a = false, bool b = false, bool c = false)
    {
        CurrentMusic = music;
        Debug.Log("Music: " + music);
    }

    public static void PlaySound(string sound, object o = null)
    {
        Debug.Log("Sound: " + sound);
    }
}
