/*
 * Offers building the next unowned tower for a fixed cost in wood and in ore, both taken from
 * upgradeDts[7].CostFirst. Init shows the price in red where a resource falls short. OnClickBuild
 * rechecks with NewTowerCheck, then spends the resources, builds the tower and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBuildTower : MonoBehaviour
{
    public Text _txtWood;
    public Text _txtJewel;
    public Button _btnBuild;

    void Awake()
    {
        GameSceneClass._gUIBuildTower = this;
        _btnBuild.onClick.AddListener(OnClickBuild);
        gameObject.SetActive(false);
    }

    //아직 없는 타워가 있고 건설 재료(나무, 광석)가 충분한지
    public bool NewTowerCheck()
    {
        // The same cost is required in wood and in ore.
        int cost = DBLoader.upgradeDts[7].CostFirst;
        if (UserData._myWood < cost || UserData._myJewel < cost)
            return false;
        foreach (KeyValuePair<ePrefabs, TowerData> kv in UserData._myTowerData)
        {
            if (!kv.Value._bOwned)
                return true;
        }
        return false;
    }

    public void Init()
    {
        int cost = DBLoader.upgradeDts[7].CostFirst;
        _txtWood.text = Util.GetThousandCommaText(cost);
        _txtJewel.text = Util.GetThousandCommaText(cost);
        _txtWood.color = UserData._myWood < cost ? Color.red : Color.white;
        _txtJewel.color = UserData._myJewel < cost ? Color.red : Color.white;
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    //아직 없는 타워 중 첫 번째를 건설
    public void OnClickBuild()
    {
        if (!NewTowerCheck())
            return;
        int cost = DBLoader.upgradeDts[7].CostFirst;
        // Both resources are deducted before the tower is built and are saved together by
        // SaveAllData below.
        GameSceneClass._gUiCurrency.UpdateWood(-cost);
        GameSceneClass._gUiCurrency.UpdateJewel(-cost);
        // Scans kinds after Castle up to towerMax, skips kinds missing from _myTowerData, and
        // builds only the first unowned one.
        for (int i = (int)ePrefabs.Castle + 1; i < (int)ePrefabs.towerMax; i++)
        {
            TowerData td;
            if (UserData._myTowerData.TryGetValue((ePrefabs)i, out td) && !td._bOwned)
            {
                GameSceneClass._gLobbyUiRoot.buildTower((ePrefabs)i);
                break;
            }
        }
        UserData.SaveAllData();
        MGSound._instance.playEff("effect_tower_build");
        GameSceneClass._gLobbyUiRoot.NewTowerCheck();
        gameObject.SetActive(false);
    }
}
