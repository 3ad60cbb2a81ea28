/*
 * Network error popup. ShowPopup activates it, puts it in front of its siblings and prints the
 * error code. Awake wires every listed button to btnClick with that button's own GameObject.
 * btnClick acts on the button's name, hiding the popup for CloseButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopupNetConnect : MonoBehaviour
{
    public Button[] _myButtons;
    public Text errorCodeText;
    void Awake()
    {
        if (_myButtons != null)
        {
            foreach (Button item in _myButtons)
            {
                // Copying the GameObject into a local on each iteration gives each listener lambda
                // its own captured button.
                GameObject btnObj = item.gameObject;
                item.GetComponent<Button>().onClick.RemoveAllListeners();
                item.GetComponent<Button>().onClick.AddListener(() => btnClick(btnObj));
            }
        }
    }

    //------------------------------------------------------
    // 기능 함수
    //------------------------------------------------------

    public void ShowPopup(int errorCode)
    {
        gameObject.SetActive(true);
        // SetAsLastSibling draws the popup above the other children of the same parent.
        transform.SetAsLastSibling();
        errorCodeText.text = "Error Code : " + errorCode;
    }

    void btnClick(GameObject inGo)
    {
        for (int n = 0; n < _myButtons.Length; n++)
        {
            if (inGo == _myButtons[n].gameObject)
            {
                if (inGo.name.Equals("ReConnectButton"))
                {
                    break;
                }
                else if (inGo.name.Equals("CloseButton"))
                {
                    gameObject.SetActive(false);
                    break;
                }
            }
        }
    }
}
