/*
 * Sound front end over MasterAudio, reachable through the static instance set on Awake. Effects
 * play only when Environments._effOn is 1. playBgm starts the named playlist when music is on and
 * stops the playlist otherwise.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class MGSound : MonoBehaviour
{
    public static MGSound _instance;
    public static MGSound instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    public void playEff(string name, float volume = 1f, bool loop = false)
    {
        if (Environments._effOn == 1)
        {
            MasterAudio.PlaySoundAndForget(name, volume);
        }
    }

    public void playBgm(string name)
    {
        if (Environments._bgmOn == 1)
            MasterAudio.StartPlaylist(name);
        else
            MasterAudio.StopPlaylist();
    }

    public void stopBgm()
    {
        MasterAudio.StopPlaylist();
    }
}
