/*
 * Shows the player's gold, enhance stone, wood, ore, keys and nickname, and is the path through
 * which those balances change. Each Update method adds a signed delta to UserData, redraws the
 * text, and saves only when bSave is set. OnEnable calls them with 0 just to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UICurrency : MonoBehaviour
{
    public Text _goldText;
    public Text _stoneText;
    public Text _woodText;
    public Text _jewelText;//Ore
    public Text _keyText;
    public Text _nickNameText;

    void Awake()
    {
        GameSceneClass._gUiCurrency = this;
    }

    void OnEnable()
    {
        _nickNameText.text = UserData._nickName;
        _keyText.text = string.Format("{0}/{1}", UserItemData._keyCnt, UserItemData.GetKeyMaxCnt());
        UpdateGold(0);
        UpdateEnhanceStone(0);
        UpdateWood(0, false, false);
        UpdateJewel(0, false, false);
    }

    //value 는 증감량
    public void UpdateGold(double value, bool bSave = false)
    {
        UserData._myRealGold += value;
        // Gold and stone are doubles shown in K/M/B/T shorthand; wood and ore are ints shown with
        // thousand separators.
        _goldText.text = Util.GetNumberByKMBT(UserData._myRealGold);
        if (bSave)
            UserData.SaveAllData();
    }

    public void UpdateEnhanceStone(double value, bool bSave = false)
    {
        UserData._myRealEnhanceStone += value;
        _stoneText.text = Util.GetNumberByKMBT(UserData._myRealEnhanceStone);
        if (bSave)
            UserData.SaveAllData();
    }

    public void UpdateWood(int value, bool bSave = false, bool bEffect = true)
    {
        UserData._myWood += value;
        // The pulse plays only for a nonzero change with bEffect set.
        SetText(_woodText, UserData._myWood, value != 0 && bEffect);
        if (bSave)
            UserData.SaveAllData();
    }

    public void UpdateJewel(int value, bool bSave = false, bool bEffect = true)
    {
        UserData._myJewel += value;
        SetText(_jewelText, UserData._myJewel, value != 0 && bEffect);
        if (bSave)
            UserData.SaveAllData();
    }

    void SetText(Text txt, int value, bool bEffect)
    {
        txt.text = Util.GetThousandCommaText(value);
        if (bEffect)
        {
            // Pops the text to 1.2x and tweens it back to normal size over 0.3 s.
            txt.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            txt.transform.DOScale(Vector3.one, 0.3f);
        }
    }
}
