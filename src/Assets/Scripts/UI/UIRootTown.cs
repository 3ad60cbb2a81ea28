/*
 * Drives the town screen: placing building views into slots, finishing timed constructions, paying
 * out worker gathering and opening building popups. Start lays out saved buildings and worker
 * objects. Update polls the Unix clock each frame to credit workers and to complete any building
 * whose _endTime has passed, saving on each change. Slots and building views share one index,
 * _slotNo, where -1 means unplaced.
 */
using UnityEngine;
using GameDataEditor;

public class UIRootTown : MonoBehaviour
{
    public GameObject _goTownLayout;
    public GameObject _goNotiLayout;
    public GameObject _goNoti;
    public GameObject _goBuildList;
    public GameObject _goWorker;
    public UITownBasePopup[] _basePopup;
    public UITownTutorial _townTutorial;
    public UITownSlot[] _slots;
    public Building[] _buildings;

    void Awake()
    {
        GameSceneClass._gTownUiRoot = this;
    }

    void Start()
    {
        // Only buildings already assigned a slot are shown.
        foreach (Bldg bldg in UserData._myBldgData.Values)
        {
            if (bldg._slotNo != -1)
                SetBuilding(bldg);
        }
        for (int i = 0; i < DBLoader.bldgDts.Count; i++)
        {
            if (DBLoader.bldgDts[i].BldgType == "workerhut" && DBLoader.bldgDts[i].Type == "upgrade")
            {
                // Creates one worker object per upgrade count of each workerhut upgrade entry.
                for (int j = 0; j < UserTownData.GetUpgradeCnt(DBLoader.bldgDts[i].IndexName); j++)
                    MakeWorkerObj(DBLoader.bldgDts[i].IndexName, j);
            }
        }
    }

    //공사 완료, 일꾼 채집
    void Update()
    {
        int now = Util.GetUnixTime();
        GatherWorkers(now);
        foreach (Bldg bldg in UserData._myBldgData.Values)
        {
            // Every building's _startTime is set to the current time each frame.
            bldg._startTime = now;
            // An _endTime of 0 means no construction is running; once it passes, the level goes up
            // once and the timer is cleared.
            if (bldg._endTime > 0 && bldg._endTime <= now)
            {
                bldg._endTime = 0;
                bldg._upgradeCnt++;
                UserData.SaveAllData();
                if (bldg._slotNo != -1)
                    _buildings[bldg._slotNo].UpdateLevelText();
            }
        }
    }

    //WorkerTime 초마다 일꾼 한 명이 WorkerGetCnt 만큼 나무와 광석을 가져온다
    void GatherWorkers(int now)
    {
        GDEExtraValueData extra = DBLoader.extraValDts[0];
        // Counts whole periods since _workerTime; e.g. WorkerTime 60 and 150 s elapsed gives 2.
        int cnt = (now - UserTownData._workerTime) / extra.WorkerTime;
        if (cnt <= 0)
            return;
        // Advances by whole periods only, so the leftover 30 s carries over to the next check.
        UserTownData._workerTime += cnt * extra.WorkerTime;
        // Each period pays every worker WorkerGetCnt of both wood and ore.
        int get = cnt * UserTownData.GetWorkerCnt() * extra.WorkerGetCnt;
        GameSceneClass._gUiCurrency.UpdateWood(get);
        // Only the ore update passes bSave.
        GameSceneClass._gUiCurrency.UpdateJewel(get, true);
    }

    public void SetBuilding(Bldg bldg)
    {
        _slots[bldg._slotNo]._bldg = bldg;
        Building building = _buildings[bldg._slotNo];
        if (!building.gameObject.activeSelf)
            building.gameObject.SetActive(true);
        building.Init(bldg);
    }

    public void OnClickSlot(int slotNo)
    {
        Bldg bldg = _slots[slotNo]._bldg;
        if (bldg != null)
        {
            OnShowBldgInfo(bldg.GetBldgData().IndexName, false);
            return;
        }
        // An empty slot takes the first unplaced building with a nonzero _bldgNo in the
        // dictionary's order; if there is none, the build list opens.
        foreach (Bldg b in UserData._myBldgData.Values)
        {
            if (b._slotNo == -1 && b._bldgNo != 0)
            {
                b._slotNo = slotNo;
                UserData.SaveAllData();
                SetBuilding(b);
                return;
            }
        }
        OnClickBuild();
    }

    public void OnClickBuild()
    {
        _goBuildList.SetActive(true);
    }

    public void OnShowBldgInfo(string indexName, bool isLoading)
    {
        GDEBldgData data = DBLoader.GetBldgData(indexName);
        Bldg bldg;
        // A building not yet owned is shown through a temporary copy of its table data, which is
        // not added to _myBldgData.
        if (!UserData._myBldgData.TryGetValue(data.Index, out bldg))
        {
            bldg = new Bldg();
            bldg.CopyData(data);
        }
        _goBuildList.SetActive(false);

        // Table index 0 uses the first popup, and all others use the second.
        UITownBasePopup popup = _basePopup[data.Index == 0 ? 0 : 1];
        popup._bldg = bldg;
        popup._sidePopup._bldg = bldg;
        popup.gameObject.SetActive(true);
        popup.TextSetting();
        popup.NeedTextSetting();
        popup.CheckTextColor();
        // Both popups get the building before the side popup is initialised with its parent.
        popup._sidePopup.Init(popup);
        if (isLoading)
            popup.UIActScale(eUIAct.ScaleIn);
    }

    public void ShowNoti()
    {
        _goNoti.SetActive(true);
        // Hides the notice after 1.5 s.
        Util.CallFuncAfterTime(1.5f, () => { _goNoti.SetActive(false); }, this);
    }

    public void MakeWorkerObj(string indexName, int idx)
    {
        GameObject worker = Instantiate(_goWorker);
        worker.name = string.Format("{0}_{1}", indexName, idx);
        // Clones sit beside the template and are named from the index name and position, e.g.
        // "{indexName}_0".
        worker.transform.SetParent(_goWorker.transform.parent, false);
        worker.SetActive(true);
    }

    public void InitTutorial(int step)
    {
        _townTutorial.gameObject.SetActive(true);
        _townTutorial.Init(step);
    }
}
