using UnityEngine;

public class UIMap : MonoBehaviour
{
    void Awake()
    {
        GameSceneClass._gUIMap = this;
    }
}
