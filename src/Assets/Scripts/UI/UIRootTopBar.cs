/*
 * Top bar that handles the back key, pause toggling and jumps to shop tabs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRootTopBar : MonoBehaviour
{
    public GameObject _changeNickPopupObj;
    public UIPopupMyProfile _profilePopupObj;
    public GameObject _bossHpBarObj;
    public GameObject _topSubOption;
    public UIBuffBar _buffBarObj;
    public GameObject _pausePopupObj;
    public GameObject _quitPopupObj;
    public GameObject _moreBtnObj;
    public Toggle[] _shopTabs;

    float _timeScale = 1f;

    void Awake()
    {
        GameSceneClass._gTopBarUiRoot = this;
    }

    //뒤로 가기 키: 종료 팝업 (전투 중에는 시간을 멈춘다)
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Time stops only in battle mode; elsewhere the quit popup opens while time keeps
            // running.
            if (Global._nowGameMode == eNowGameMode.BattleGround)
                Time.timeScale = 0f;
            _quitPopupObj.SetActive(true);
        }
    }

    //일시정지 <-> 재개
    public void setGameStatus()
    {
        // The pause popup's visibility is the pause state, so each call flips it.
        bool bPause = !_pausePopupObj.activeSelf;
        if (bPause)
        {
            // Keeps the prior speed so resuming restores it, e.g. 2 rather than 1.
            _timeScale = Time.timeScale;
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = _timeScale;
        }
        _pausePopupObj.SetActive(bPause);
    }

    public void OnClickShop(int tabIdx)
    {
        UIRootLobby lobby = GameSceneClass._gLobbyUiRoot;
        lobby.tglShop.isOn = true;
        // When the main frame is hidden, the shop is also opened through tglShopFunc.
        if (lobby.bMainFrameHide)
            lobby.tglShopFunc(true);
        // An out-of-range tab number just opens the shop.
        if (tabIdx < _shopTabs.Length)
            _shopTabs[tabIdx].isOn = true;
    }

    public void OffMoreBtn()
    {
        _moreBtnObj.SetActive(false);
    }
}
