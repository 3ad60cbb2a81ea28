/*
 * Popup for upgrading one building. The text methods show its name, level and costs. OnClickBuy
 * checks the upgrade cap, any running build and the player's stock, then pays, stamps a build
 * timer, stores the building in UserData, saves and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITownBasePopup : UIPopup
{
    public UITownSidePopup _sidePopup;
    public Bldg _bldg;
    public Text _txtName;
    public Text _txtNeedGold;
    public Text _txtNeedWood;
    public Text _txtNeedJewel;
    public Text _txtNeedTime;

    public void OnClickBuy()
    {
        int maxCnt = _bldg.GetBldgData().UpgradeCnt;
        // An UpgradeCnt of -1 means there is no cap. An _endTime other than 0 or -1 means a build
        // is still running, so no new one starts.
        if ((maxCnt != -1 && _bldg._upgradeCnt >= maxCnt) || (_bldg._endTime != 0 && _bldg._endTime != -1))
            return;
        if (UserData._myRealGold < _bldg.GetNeedGold() || UserData._myWood < _bldg.GetNeedWood() || UserData._myJewel < _bldg.GetNeedJewel() || UserData._myRealEnhanceStone < _bldg.GetNeedStone())
        {
            // This only marks the lacking amounts in red; nothing is spent on this path.
            CheckTextColor();
            return;
        }

        GameSceneClass._gUiCurrency.UpdateEnhanceStone(-_bldg.GetNeedStone());
        _bldg.UpdateUserData();
        _bldg._startTime = Util.GetUnixTime();
        // The end time is the start plus GetNeedTime, so both must share the unit of
        // Util.GetUnixTime.
        _bldg._endTime = _bldg._startTime + _bldg.GetNeedTime();
        UserData._myBldgData[_bldg._bldgNo] = _bldg;
        UserData.SaveAllData();

        // A _slotNo of -1 means the building has no town slot, so there is nothing to place in the
        // town layout.
        if (_bldg._slotNo != -1)
            GameSceneClass._gTownUiRoot.SetBuilding(_bldg);
        OnClose();
    }

    public void NeedTextSetting()
    {
        _txtNeedGold.text = Util.GetThousandCommaText(_bldg.GetNeedGold());
        _txtNeedWood.text = Util.GetThousandCommaText(_bldg.GetNeedWood());
        _txtNeedJewel.text = Util.GetThousandCommaText(_bldg.GetNeedJewel());
        _txtNeedTime.text = Util.GetReplaceTime(_bldg.GetNeedTime());
    }

    public void TextSetting()
    {
        _txtName.text = string.Format("LV{0} {1}", _bldg._upgradeCnt, Global.getText(_bldg.GetBldgData().IndexName));
    }

    public void CheckTextColor()
    {
        _txtNeedGold.color = UserData._myRealGold < _bldg.GetNeedGold() ? Color.red : Color.white;
        _txtNeedWood.color = UserData._myWood < _bldg.GetNeedWood() ? Color.red : Color.white;
        _txtNeedJewel.color = UserData._myJewel < _bldg.GetNeedJewel() ? Color.red : Color.white;
    }
}
