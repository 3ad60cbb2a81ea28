/*
 * Fills a detail popup for the tower currently picked in UICursorData. The tower's saved levels
 * feed a reused MyCharacterData, which computes the attack value. The labels show name, level,
 * enhance level and attack, and when refreshAnim is set the Spine preview is rebuilt to loop its
 * Attack animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class UITowerDetailPopup : MonoBehaviour
{
    public Text _txtName;
    public Text _txtLevel;
    public Text _txtEnhanceLv;
    public Text _txtAttack;
    public SkeletonGraphic _spine;

    MyCharacterData _towerDt = new MyCharacterData();

    public void refreshTowerPopupData(GameObject inGo = null, bool refreshAnim = true)
    {
        ePrefabs kind = UICursorData._pickTowerName;
        TowerData td = UserData._myTowerData[kind];
        _towerDt.getCharDB(kind.ToString());
        // No kind is passed here, so MyCharacterData keeps ePrefabs.None and its enhance rate uses
        // the unit value.
        _towerDt.initData(td._myLv, td._enhanceLv, td._reinforce1Lv, td._reinforce2Lv);

        _txtName.text = Global.getText(string.Format("UI_Tower_Name_{0}", kind));
        _txtLevel.text = string.Format("LV {0}", td._myLv);
        _txtEnhanceLv.text = string.Format("+{0}", td._enhanceLv);
        _txtAttack.text = Util.GetNumberByKMBT(_towerDt.getAttackDamage());

        if (refreshAnim)
        {
            _spine.skeletonDataAsset = Global._SSdDic[kind.ToString()];
            _spine.startingAnimation = "Attack";
            _spine.startingLoop = true;
            _spine.Initialize(true);
        }
    }
}
