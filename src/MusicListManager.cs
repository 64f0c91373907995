/*
 * Holds the event path of each music track, so one place names them.
 */
using UnityEngine;

public class MusicListManager : MonoBehaviour
{
    public static MusicListManager Instance;

    public string MusicMenu = "event:/MUSIC/MUS_Menu";
    public string MusicMap = "event:/MUSIC/MUS_Map";
    public string MusicSleep = "event:/MUSIC/MUS_Sleep";
    public string MusicNewLeader = "event:/MUSIC/MUS_NewLeader";

    void Awake()
    {
        Instance = this;
    }
}
