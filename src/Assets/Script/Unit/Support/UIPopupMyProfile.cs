/*
 * Profile popup that shows the stored nickname each time it opens and opens the top bar's
 * nickname-change popup from its button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopupMyProfile : UIPopup
{
    public Text _nicknameText;
    public Text _totalEnhLvText;
    public Text _minionEnhLvText;
    public Text _heroEnhLvText;
    public Text _towerEnhLvText;
    public Button _changeNickBtn;

    public override void Awake()
    {
        if (_changeNickBtn != null)
        {
            _changeNickBtn.onClick.AddListener(OnClickChangeNick);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // The text is refreshed on every open, so a nickname changed elsewhere shows up the next
        // time.
        _nicknameText.text = UserData._nickName;
    }

    void OnClickChangeNick()
    {
        GameSceneClass._gTopBarUiRoot._changeNickPopupObj.SetActive(true);
    }
}
