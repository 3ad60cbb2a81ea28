/*
 * Settings popup whose only wired behavior is the optional close button, which plays a click sound
 * and deactivates the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class UIPopupSetting : MonoBehaviour
{
    StringBuilder _sb;

    public GameObject _closeBtnObj;

    void Awake()
    {
        _sb = new StringBuilder();

        if (_closeBtnObj != null)
        {
            // The listeners are cleared first, so the close handler is the only one on the button.
            _closeBtnObj.GetComponent<Button>().onClick.RemoveAllListeners();
            _closeBtnObj.GetComponent<Button>().onClick.AddListener(() => btnClickClose());
        }
    }

    void btnClickClose()
    {
        MGSound._instance.playEff("fx_click_02");
        gameObject.SetActive(false);
    }
}
