using UnityEngine;

public class UIBossPopup : MonoBehaviour
{
    void Awake()
    {
        GameSceneClass._gUIBossPopup = this;
    }
}
