/*
 * A scene singleton that keeps button sprites and a gray material, and looks sprites up by name in
 * the shared Global._sprDic. A missing name gives null, because TryGetValue leaves the out value
 * at its default.
 */
using UnityEngine;

public class MGRes : MonoBehaviour
{
    public static MGRes instance;

    public Sprite _grayBtn;
    public Sprite _grayBtn1;
    public Sprite _greenBtn;
    public Sprite _greenBtn1;
    public Sprite _blueBtn;
    public Sprite _enhanceBtn;
    public Material _grayMaterial;

    private void Awake()
    {
        instance = this;
    }

    public Sprite GetItemSprite(int itemNo)
    {
        // Item sprites are keyed as Item_ plus the number; for example, itemNo 12 looks up
        // Item_12.
        return GetBaseSprite("Item_" + itemNo);
    }

    public Sprite GetBaseSprite(string spriteName)
    {
        Sprite spr;
        Global._sprDic.TryGetValue(spriteName, out spr);
        return spr;
    }

    public Material GetGrayMaterial()
    {
        return _grayMaterial;
    }
}
