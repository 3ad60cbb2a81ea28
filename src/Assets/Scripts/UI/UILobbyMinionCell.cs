using UnityEngine;

public class UILobbyMinionCell : MonoBehaviour
{
    public ePrefabs _minionKind;
    public GameObject _goLock;

    //병영에서 해금된 유닛인지
    public void CheckLock()
    {
        _goLock.SetActive(!UserTownData.GetBarrackUnitCheck(_minionKind));
    }
}
