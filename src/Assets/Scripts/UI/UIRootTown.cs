using UnityEngine;

public class UIRootTown : MonoBehaviour
{
    public GameObject _goTownLayout;
    public GameObject _goNotiLayout;
    public GameObject _goNoti;
    public UITownBasePopup[] _basePopup;
    public UITownTutorial _townTutorial;

    void Awake()
    {
        GameSceneClass._gTownUiRoot = this;
    }

    public void OnClickSlot(int slotNo)
    {
        throw new System.NotImplementedException();
    }

    public void OnClickBuild()
    {
        throw new System.NotImplementedException();
    }

    public void OnShowBldgInfo(string indexName, bool isLoading)
    {
        throw new System.NotImplementedException();
    }

    public void ShowNoti()
    {
        _goNoti.SetActive(true);
        Util.CallFuncAfterTime(1.5f, () => { _goNoti.SetActive(false); }, this);
    }

    public void MakeWorkerObj(string indexName, int idx)
    {
        throw new System.NotImplementedException();
    }

    public void InitTutorial(int step)
    {
        _townTutorial.gameObject.SetActive(true);
        _townTutorial.Init(step);
    }
}
