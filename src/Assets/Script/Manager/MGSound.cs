using System.Collections.Generic;
using UnityEngine;

public class MGSound : MonoBehaviour
{
    public static MGSound _instance;
    public static MGSound instance { get { return _instance; } }

    public string _curBgm = string.Empty;
    public List<string> _playedEff = new List<string>();

    private void Awake()
    {
        _instance = this;
    }

    public void playEff(string name, float volume = 1f, bool loop = false)
    {
        if (Environments._effOn == 1)
        {
            _playedEff.Add(name);
        }
    }

    public void playBgm(string name)
    {
        _curBgm = Environments._bgmOn == 1 ? name : string.Empty;
    }

    public void stopBgm()
    {
        _curBgm = string.Empty;
    }
}
