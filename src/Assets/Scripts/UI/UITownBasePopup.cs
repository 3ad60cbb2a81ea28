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
        throw new System.NotImplementedException();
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
