/*
 * Announces a newly joined hero. updateHeroGetPopup builds localization keys from the hero's enum
 * name and uses them for the title, name, skill name and skill description. It also sets the skill
 * icon and restarts a Spine skeleton looping its Attack animation. OnEnable plays a sound, moves
 * the sub UI to the back and schedules the popup to close itself after five seconds. It then
 * switches the lobby to the hero tab, refreshes the hero button text and raises the hero level-up
 * tutorial notice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using Spine.Unity;

public class UIPopupHeroGet : MonoBehaviour
{
    StringBuilder _mySb;

    public Text _heroTitleText;
    public Text _heroNameText;
    public SkeletonGraphic _sg;
    public Image _skillImg;
    public Text _skillText;
    public Text _skillDetailText;
    
    void Awake()
    {
        _mySb = new StringBuilder();
    }

    void OnEnable()
    {
        MGSound._instance.playEff("effect_tower_build");

        if (MGScene.instance._subUiTs != null)
        {
            MGScene.instance._subUiTs.SetAsFirstSibling();
        }

        // The timer starts on every enable, so each showing closes itself five seconds later.
        Util.CallFuncAfterTime(5f, () =>
        {
            gameObject.SetActive(false);

            GameSceneClass._gLobbyUiRoot.heroTabTglOn();
            GameSceneClass._gLobbyUiRoot.refreshHeroBtnText();

            GameSceneClass._gLobbyUiRoot._notifyPopupObj.setTutorialData(eTutorialKind.HeroLvup);
        }, this);

    }

    public void updateHeroGetPopup(ePrefabs eHeroKind)
    {
        _heroTitleText.text = Global.getText("UI_Hero_Join_Popup_Title");

        // The shared builder is cleared before each key. For a hero enum named X the keys become
        // UI_Hero_Name_X, UI_Hero_Skill_Name_X and UI_Hero_Skill_X.
        _mySb.Remove(0, _mySb.Length);
        _mySb.AppendFormat("UI_Hero_Name_{0}", eHeroKind.ToString());
        _heroNameText.text = Global.getText(_mySb.ToString());

        _sg.skeletonDataAsset = Global._SSdDic[eHeroKind.ToString()];
        _sg.startingAnimation = "Attack";
        _sg.startingLoop = true;
        // Initialize(true) rebuilds the skeleton so the new data asset and starting animation take
        // effect.
        _sg.Initialize(true);

        _skillImg.sprite = Global._sprDic[eHeroKind.ToString()];
        _mySb.Remove(0, _mySb.Length);
        _mySb.AppendFormat("UI_Hero_Skill_Name_{0}", eHeroKind.ToString());
        _skillText.text = Global.getText(_mySb.ToString());

        _mySb.Remove(0, _mySb.Length);
        _mySb.AppendFormat("UI_Hero_Skill_{0}", eHeroKind.ToString());

        GameDataEditor.GDESkillData skillData = DBLoader.GetSkillData(eHeroKind.ToString());

        // The localized skill text is a format string whose {0} slot receives the skill's Damage
        // value.
        _skillDetailText.text = string.Format(Global.getText(_mySb.ToString()), skillData.Damage);
        
    }
}
