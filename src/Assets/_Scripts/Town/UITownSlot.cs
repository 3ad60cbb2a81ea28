/*
 * Caches the attached Button in Awake and forwards each of its clicks, with this slot's _slotNo,
 * to the town UI root's OnClickSlot.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;

public class UITownSlot : MonoBehaviour {
    public int _slotNo;
    public Bldg _bldg;

    Button _btnSlot;
    void Awake() {
        _btnSlot = GetComponent<Button>();

        _btnSlot.onClick.AddListener(OnClickSlot);
        _bldg = null;
    }

    void OnClickSlot() {
        GameSceneClass._gTownUiRoot.OnClickSlot(_slotNo);
    }
}
