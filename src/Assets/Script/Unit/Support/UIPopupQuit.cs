/*
 * Quit confirmation popup, placed in front of its siblings each time it is enabled. YesButton
 * records the current Unix time as the out time and then quits the application. NoButton hides the
 * popup and, in battleground mode, sets the game status back to Playing and the time scale to 1.
 */
using UnityEngine;

public class UIPopupQuit : MonoBehaviour
{
    public UnityEngine.UI.Button[] _myButtons;

    void Awake()
    {
        if (_myButtons != null)
        {
            foreach (UnityEngine.UI.Button item in _myButtons)
            {
                GameObject btnObj = item.gameObject;
                item.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                item.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => btnClick(btnObj));
            }
        }
    }

    void OnEnable()
    {
        transform.SetAsLastSibling();
    }

    //------------------------------------------------------
    // 기능 함수
    //------------------------------------------------------
    void btnClick(GameObject inGo)
    {
        // Buttons are matched by GameObject, then told apart by object name, so renaming them in
        // the scene changes what they do.
        for (int n = 0; n < _myButtons.Length; n++)
        {
            if (inGo == _myButtons[n].gameObject)
            {
                if (inGo.name.Equals("YesButton"))
                {
                    // The out time is stored before Application.Quit is called.
                    UserTownData.SetOutTime(Util.GetUnixTime());
                    Application.Quit();
                    break;
                }
                else if (inGo.name.Equals("NoButton"))
                {
                    // Only battleground mode restores the status and time scale; other modes just
                    // close the popup.
                    if (Global._nowGameMode.Equals(eNowGameMode.BattleGround))
                    {
                        Global._gameStat = eGameStatus.Playing;
                        Time.timeScale = 1;
                    }
                    gameObject.SetActive(false);
                    break;
                }
            }
        }
    }
}
