using UnityEngine;
using UnityEngine.UI;

public class UITownSubUi : MonoBehaviour
{
    public GameObject _townText;
    public GameObject _townLock;
    public Text _txtWorker;

    bool _bTown = false;

    void Awake()
    {
        GameSceneClass._gTownSubUi = this;
    }

    //로비 <-> 마을
    public void changeTown()
    {
        _bTown = !_bTown;
        GameSceneClass._gTownUiRoot._goTownLayout.SetActive(_bTown);
        GameSceneClass._gLobbyUiRoot.mainFrameObj.SetActive(!_bTown);
        UpdateWorkerUI();
        SoundVolum(_bTown);
    }

    public void UpdateWorkerUI()
    {
        int cnt = 0;
        for (int i = 0; i < DBLoader.bldgDts.Count; i++)
        {
            if (DBLoader.bldgDts[i].BldgType == "workerhut" && DBLoader.bldgDts[i].Type == "upgrade")
                cnt += UserTownData.GetUpgradeCnt(DBLoader.bldgDts[i].IndexName);
        }
        _txtWorker.text = cnt.ToString();
    }

    public void SoundVolum(bool on)
    {
        if (on)
            MGSound._instance.playEff("building", 1f, false);
    }
}
