/*
 * Champion AI switch. It is registered in GameSceneClass on Awake and turned on by StartAi.
 */
using UnityEngine;

public class MGChampAi : MonoBehaviour
{
    public bool _bAiOn;

    private void Awake()
    {
        GameSceneClass._gMGChampAi = this;
    }

    public void StartAi()
    {
        _bAiOn = true;
    }
}
