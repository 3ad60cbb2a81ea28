/*
 * Switches between the lobby and the town view. Each changeTown call flips a flag, shows one
 * layout and hides the other, refreshes the worker count, and plays a building sound only when
 * entering town.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITownSubUi : MonoBehaviour
{
    public GameObject _townText;
    public GameObject _townLock;
    public Text _txtWorker;

    /// <summary>
    /// Starts false, so the first changeTown call shows the town and hides the lobby frame.
    /// </summary>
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
        _txtWorker.text = UserTownData.GetWorkerCnt().ToString();
    }

    public void SoundVolum(bool on)
    {
        if (on)
            MGSound._instance.playEff("building", 1f, false);
    }
}
