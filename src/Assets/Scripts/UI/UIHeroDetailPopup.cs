/*
 * Fills the hero detail popup for the hero picked in UICursorData. The attack shown is computed by
 * a MyCharacterData built from that hero's level and enhance level. Texts come from localization
 * keys built from the hero kind.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class UIHeroDetailPopup : MonoBehaviour
{
    public Text _txtName;
    public Text _txtLevel;
    public Text _txtEnhanceLv;
    public Text _txtAttack;
    public Text _txtSkillName;
    public Text _txtSkillDesc;
    public SkeletonGraphic _spine;

    MyCharacterData _heroDt = new MyCharacterData();

    public void setHeroEnDt()
    {
        ePrefabs kind = UICursorData._pickHeroName;
        // The picked kind must be a key of _myHeroData, or the indexer throws.
        HeroData hd = UserData._myHeroData[kind];
        _heroDt.getCharDB(kind.ToString());
        _heroDt.initData(hd._myLv, hd._enhanceLv, 0, 0, kind);
    }

    public void refreshHeroPopupData(GameObject inGo = null, bool refreshAnim = false)
    {
        ePrefabs kind = UICursorData._pickHeroName;
        HeroData hd = UserData._myHeroData[kind];
        // Rebuilds _heroDt first so the attack below reflects the current level.
        setHeroEnDt();

        _txtName.text = Global.getText(string.Format("UI_Hero_Name_{0}", kind));
        _txtLevel.text = string.Format("LV {0}", hd._myLv);
        _txtEnhanceLv.text = string.Format("+{0}", hd._enhanceLv);
        _txtAttack.text = Util.GetNumberByKMBT(_heroDt.getAttackDamage());
        _txtSkillName.text = Global.getText(string.Format("UI_Hero_Skill_Name_{0}", kind));
        _txtSkillDesc.text = Global.getText(string.Format("UI_Hero_Skill_{0}", kind));

        if (refreshAnim)
        {
            // Only on refreshAnim: swaps in this hero's skeleton and restarts a looping Idle
            // animation, and Initialize(true) rebuilds it.
            _spine.skeletonDataAsset = Global._SSdDic[kind.ToString()];
            _spine.startingAnimation = "Idle";
            _spine.startingLoop = true;
            _spine.Initialize(true);
        }
    }
}
