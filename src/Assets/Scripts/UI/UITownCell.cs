/*
 * One row of an upgrade list. MakeCell binds a building data row, reads the player's current
 * upgrade count for it, and refreshes the cost, affordability and effect labels. Costs come from a
 * throwaway Bldg that copies the data row and takes the current count. Buy spends through that
 * same Bldg, saves, and re-reads the count.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class UITownCell : MonoBehaviour
{
    public GDEBldgData _upgradeData;
    public int _upgradeCnt;
    public Button _btnBuy;
    public Sprite _btnGray;
    public Sprite _btnGreen;
    public GameObject _needGroupObj;
    public GameObject _needLevelObj;
    public GameObject _maxLaoutObj;
    public Text _txtNeedLevel;
    public Text _txtUpCnt;
    public Text _txtPercentVal;
    public Text _txtDesc;
    public Text _txtName;
    public Text _txtNeedGold;
    public Text _txtNeedWood;
    public Text _txtNeedJewel;
    public Image _imgLock;

    public void MakeCell(GDEBldgData data, Bldg bldg)
    {
        _upgradeData = data;
        // The count is cached here; after a purchase it stays stale until Buy re-reads it from
        // UserTownData.
        _upgradeCnt = UserTownData.GetUpgradeCnt(data.IndexName);
        _txtName.text = Global.getText(data.IndexName);
        _needGroupObj.SetActive(true);
        _needLevelObj.SetActive(false);
        _maxLaoutObj.SetActive(false);
        NeedTextSetting();
        NeedCheck();
        DescTextSetting();
    }

    //이번 업그레이드 비용
    Bldg GetCost()
    {
        Bldg cost = new Bldg();
        cost.CopyData(_upgradeData);
        cost._upgradeCnt = _upgradeCnt;
        return cost;
    }

    public void NeedTextSetting()
    {
        Bldg cost = GetCost();
        _txtNeedGold.text = Util.GetThousandCommaText(cost.GetNeedGold());
        _txtNeedWood.text = Util.GetThousandCommaText(cost.GetNeedWood());
        _txtNeedJewel.text = Util.GetThousandCommaText(cost.GetNeedJewel());
    }

    public void NeedCheck()
    {
        Bldg cost = GetCost();
        bool enough = UserData._myRealGold >= cost.GetNeedGold() && UserData._myWood >= cost.GetNeedWood() && UserData._myJewel >= cost.GetNeedJewel();
        // The button is green only when gold, wood and jewel all cover the cost; otherwise it is
        // gray.
        _btnBuy.GetComponent<Image>().sprite = enough ? _btnGreen : _btnGray;
    }

    public void DescTextSetting()
    {
        // The effect is the per-upgrade value times the count, e.g. UpgradeVal 0.5 with 4 upgrades
        // shows 2.
        _txtPercentVal.text = string.Format("{0}", _upgradeData.UpgradeVal * _upgradeCnt);
    }

    public void Buy()
    {
        GetCost().UpdateUserData();
        UserData.SaveAllData();
        _upgradeCnt = UserTownData.GetUpgradeCnt(_upgradeData.IndexName);
    }
}
