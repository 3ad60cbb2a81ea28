/*
 * Slide-in tutorial notice. setTutorialData activates the popup, hides the close button and tweens
 * the main panel up to openPosY over 0.7 s. The close button appears only when the tween ends, so
 * the notice can't be dismissed mid-animation. It then shows the one icon whose index equals the
 * tutorial kind and loads the matching text. btnClose slides the panel down to hidePosY,
 * deactivates it and, unless the map UI is open, brings the top bar to the front.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using DG.Tweening;

public class UIPopupNotify : MonoBehaviour
{
    StringBuilder _mySb;

    public Text _titleText;
    public Text _detailInfoText;
    public Text _woodNumText;
    public Text oreNumText;
    public GameObject[] _notifyIcons;
    public Button _closeBtn;
    public Transform _mainTrm;

    /// <summary>
    /// Local Y positions of _mainTrm when shown and when hidden.
    /// </summary>
    float openPosY = 11f;
    float hidePosY = -350f;

    void Awake()
    {
        _mySb = new StringBuilder();

        _closeBtn.onClick.RemoveAllListeners();
        _closeBtn.onClick.AddListener(() => btnClose());
    }

    void OnEnable()
    {
        if (MGScene.instance._subUiTs != null)
        {
            MGScene.instance._subUiTs.SetAsFirstSibling();
        }
        // The wood and ore counts both show the same value, CostFirst of upgrade row 7.
        _woodNumText.text = DBLoader.upgradeDts[7].CostFirst.ToString();
        oreNumText.text = DBLoader.upgradeDts[7].CostFirst.ToString();
    }

    public void setTutorialData(eTutorialKind eTKind)
    {
        _closeBtn.gameObject.SetActive(false);
        gameObject.SetActive(true);

        _mainTrm.DOLocalMoveY(openPosY, 0.7f).SetEase(Ease.InBack).OnComplete(() =>
        {
            _closeBtn.gameObject.SetActive(true);
        });

        _titleText.text = Global.getText("UI_Tutorial_WaveTitle");

        int tutorialCount = _notifyIcons.Length;
        for (int n = 0; n < tutorialCount; n++)
        {
            _notifyIcons[n].SetActive(false);
        }

        // The enum value is used directly as an array index, so _notifyIcons must have an entry
        // for every tutorial kind, in enum order.
        _notifyIcons[(int)eTKind].SetActive(true);

        _mySb.Remove(0, _mySb.Length);
        // For a kind whose int value is 2, the key becomes UI_Tutorial_WaveClear2.
        _mySb.AppendFormat("UI_Tutorial_WaveClear{0}", ((int)eTKind).ToString());
        _detailInfoText.text = Global.getText(_mySb.ToString());
    }

    public void btnClose()
    {
        MGSound._instance.playEff("fx_click_02");

        _mainTrm.DOLocalMoveY(hidePosY, 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            gameObject.SetActive(false);

            if (GameSceneClass._gUIMap != null && GameSceneClass._gUIMap.gameObject.activeSelf)
            { 
                print("UIMap");
            }
            else
            {
                GameSceneClass._gTopBarUiRoot.transform.SetAsLastSibling();
            }
        });
    }
}
