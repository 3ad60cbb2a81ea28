/*
 * Nickname entry popup. OnEnable resets the field, hides the warning and the spinner, and enables
 * confirm. Confirm with non-empty text locks the button, shows the spinner and sends the name to
 * the server check. In the callback, an empty result shows the field and the warning again. Any
 * other result is saved to UserData and player prefs, copied to the profile popup and the currency
 * bar, and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopupNickEdit : UIPopup
{
    public InputField _ifNick;
    public Button _btnConfirm;
    public GameObject _warningTextObj;
    public GameObject _loadingObj;

    public override void Awake()
    {
        if (_btnConfirm != null)
        {
            _btnConfirm.onClick.AddListener(OnClickConfirm);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        _ifNick.text = string.Empty;
        _ifNick.gameObject.SetActive(true);
        _warningTextObj.SetActive(false);
        _loadingObj.SetActive(false);
        _btnConfirm.interactable = true;
    }

    void OnClickConfirm()
    {
        // Empty input is ignored and gives no feedback.
        if (_ifNick.text.Length > 0)
        {
            _btnConfirm.interactable = false;
            _loadingObj.SetActive(true);
            _ifNick.gameObject.SetActive(false);
            _warningTextObj.SetActive(false);

            GameSceneClass._gNetworkManager.Protocol_check_nickname_Req(_ifNick.text, (changedNick) =>
            {
                _loadingObj.SetActive(false);

                // An empty string back from the check is treated as a refused name.
                if (changedNick.Equals(string.Empty))
                {
                    _ifNick.gameObject.SetActive(true);
                    _warningTextObj.SetActive(true);
                }
                else
                {

                    UserData._nickName = changedNick;
                    PlayerPrefEx.setString("_nickName", UserData._nickName);

                    OnClose();

                    GameSceneClass._gTopBarUiRoot._profilePopupObj._nicknameText.text = changedNick;
                    GameSceneClass._gUiCurrency._nickNameText.text = changedNick;
                }

                // The button is re-enabled on both paths so another attempt can be made.
                _btnConfirm.interactable = true;
            });
        }
    }
}
