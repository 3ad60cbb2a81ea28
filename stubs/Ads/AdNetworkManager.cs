// Stand-in for the game's ad service wrapper (AdNetworkManager): a reward ad completes at once.
using System;
using UnityEngine;

public class AdNetworkManager : MonoBehaviour
{
    public static AdNetworkManager instance;

    public int shownCount;

    void Awake()
    {
        instance = this;
    }

    public void ShowRewardAd(string placement, int amount, Action onComplete)
    {
        shownCount++;
        if (onComplete != null)
            onComplete();
    }
}
