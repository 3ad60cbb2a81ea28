/*
 * Scene background. It registers itself in GameSceneClass on Awake, and it swaps the background
 * sprite by map name while recording that name.
 */
using UnityEngine;

public class MGBg : MonoBehaviour
{
    public SpriteRenderer _bgRenderer;
    public string _curMapName;

    private void Awake()
    {
        GameSceneClass._mgBg = this;
    }

    public void setSubStageBg(string mapName)
    {
        _curMapName = mapName;
        _bgRenderer.sprite = MGRes.instance.GetBaseSprite(mapName);
    }
}
