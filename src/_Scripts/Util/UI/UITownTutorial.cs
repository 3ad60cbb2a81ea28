/*
 * Runs the town tutorial as numbered steps. Controll sets the tutorial status, shows the current
 * step's icon, runs that step's setup and advances _step. OnClickBtn reacts to the button that
 * step revealed, using the already advanced _step, and then usually calls Controll for the next
 * step. Steps slide the bottom or top panel into view and reveal _btnList entries when the slide
 * ends. Progress is saved in "_TownOpen": 1 once the build is made and 2 once the hire is made.
 * OnDisable sets the game status back to Playing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DataInfos;

public class UITownTutorial : MonoBehaviour {
    private const float WAIT_TIME = 3.5f;

    public GameObject _goShadow;
    public GameObject _goBottomBg;
    public GameObject _goTopBg;
    public GameObject _goBackGround;
    public GameObject _goBuildBtn;

    public GameObject[] _btnList;
    public GameObject[] _goImgList;

    /// <summary>
    /// Local Y of the bottom panel when hidden (-263) and when shown (20).
    /// </summary>
    private float _downPos = -263f;
    private float _upPos = 20f;

    public GameObject _txtSucc1;
    public GameObject _txtSucc2;
    public Text _txtTitle;
    public Text _txtDesc;

    public Text _txtTopTitle;
    public Text _txtTopDesc;

    /// <summary>
    /// Next step Controll will run. For example, Init(0) runs Step0 and leaves 1, so clicking
    /// _btnList[0] reaches case 1 of OnClickBtn.
    /// </summary>
    public int _step;

    public Image _backShadow;

    /// <summary>
    /// True only when Init starts at step 3, so that Step3 shows its panel at once instead of after
    /// 3 seconds.
    /// </summary>
    private bool _step3Start = false;

    void OnDisable() {
        Global._gameStat = eGameStatus.Playing;
    }

    public void Init(int step=0) {
        _step = step;
        _goShadow.SetActive(true);
        _goBackGround.SetActive(false);
        ShadowBgActive(false);
        // The bottom panel is parked off-screen first so that every step slides it in from the
        // same place.
        _goBottomBg.transform.localPosition = new Vector2(_goBottomBg.transform.localPosition.x, _downPos);

        // Resuming at step 3 switches to the town after 0.1 s and runs Step3 after 0.7 s.
        if (_step==3) {
            _step3Start = true;
            Util.CallFuncAfterTime(0.1f, () => {
                GameSceneClass._gTownSubUi.changeTown();
            });
            _btnList[0].SetActive(false);
            Util.CallFuncAfterTime(0.7f, () => {
                Controll();
            });
            GameSceneClass._gTownUiRoot._goTownLayout.SetActive(true);
        } else {
            Controll();
        }
    }

    /// <summary>
    /// Comes from the build button that case 3 reveals. It buys through base popup 1, opens slot 5,
    /// then Controll runs Step3, because _step is still 3 here.
    /// </summary>
    public void OnClickBuild() {
        _goBuildBtn.SetActive(false);
        GameSceneClass._gTownUiRoot._basePopup[1].OnClickBuy();
        GameSceneClass._gTownUiRoot.OnClickSlot(5);

        Controll();
        PlayerPrefEx.setInt("_TownOpen", 1);
        UserData._TownOpen = 1;
    }

    public void Controll() {
        Global._gameStat = eGameStatus.Tutorial;
        // The icon is chosen before _step advances, so it matches the step being run.
        IconImageOn();
        switch (_step) {
            case 0:
                Step0();
                break;
            case 1:
                Step1();
                break;
            case 2:
                Step2();
                break;
            case 3:
                Step3();
                break;
            case 4:
                Step4();
                break;
            case 5:
                Step5();
                break;
        }
        _step++;
    }

    public void OnClickBtn() {
        switch (_step) {
            case 1: {
                    MGScene.instance._tutirial = true;
                    GameSceneClass._gTownUiRoot._goTownLayout.SetActive(true);
                    GameSceneClass._gTownSubUi.changeTown();

                    _btnList[0].SetActive(false);
                    _goBottomBg.transform.localPosition = new Vector2(_goBottomBg.transform.localPosition.x, _downPos);

                    Util.CallFuncAfterTime(0.75f, () => {
                        Controll();
                    });
                    break;
                }
            // The panel slides out first; the town build and the next step run only when that
            // slide completes.
            case 2: {
                    _btnList[1].SetActive(false);
                    _goBottomBg.transform.DOLocalMoveY(_downPos, 0.7f).SetEase(Ease.InOutBack).OnComplete(() => {
                        GameSceneClass._gTownUiRoot.OnClickBuild();
                        Controll();
                    });
                    break;
                }
            case 3: {
                    _btnList[2].SetActive(false);
                    GameSceneClass._gTownUiRoot.OnShowBldgInfo("bldg_workerhut", true);

                    Util.CallFuncAfterTime(1.5f, () => {
                        _goBuildBtn.SetActive(true);
                    });

                    _goTopBg.transform.DOLocalMoveY(230f, 0.7f).SetEase(Ease.InOutBack);
                    break;
                }
            case 4: {
                    _btnList[3].SetActive(false);
                    GameSceneClass._gTownUiRoot.OnShowBldgInfo("bldg_workerhut", false);

                    _goBottomBg.transform.DOLocalMoveY(_downPos, 0.7f).SetEase(Ease.InOutBack).OnComplete(() => {
                        Controll();
                    });
                    break;
                }
            case 5: {
                    PlayerPrefEx.setInt("_TownOpen", 2);
                    UserData._TownOpen = 2;

                    _btnList[4].SetActive(false);

                    // Hires through the second cell (index 1) of base popup 1's side list. That
                    // list must hold at least two cells, and nothing happens if that cell is gray.
                    UITownBasePopup tp = GameSceneClass._gTownUiRoot._basePopup[1];

                    tp._sidePopup.OnClickCell(tp._sidePopup._cellList[1].GetComponent<UITownCell>());
                    tp.OnClose();

                    _goBottomBg.transform.DOLocalMoveY(_downPos, 0.7f).SetEase(Ease.InOutBack).OnComplete(() => {
                        Controll();
                    });

                    break;
                }
        } 
    }

    void Step0() {
        _btnList[0].SetActive(true);

        _goBottomBg.transform.DOLocalMoveY(_upPos, 0.7f).SetEase(Ease.OutBack);

        _txtDesc.text = Global.getText("UI_Town_Tutorial_1");
        _txtTitle.text = Global.getText("UI_Town_Tutorial_title_1");
    }

    void Step1() {
        _goBottomBg.transform.DOLocalMoveY(_upPos, 0.7f).SetEase(Ease.OutBack).OnComplete(()=> {
            _btnList[1].SetActive(true);
        });

        _txtDesc.text = Global.getText("UI_Town_Tutorial_2");
        _txtTitle.text = Global.getText("UI_Town_Tutorial_title_2");
    }

    void Step2()
    {
        // Sends the top bar to the back of its siblings so the tutorial draws over it;
        // OnClickBackGround brings it to the front again.
        GameSceneClass._gTopBarUiRoot.transform.SetAsFirstSibling();

        // The top panel drops to Y 13 here, and case 3 of OnClickBtn moves it away to Y 230.
        _goTopBg.transform.DOLocalMoveY(13f, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
            _btnList[2].SetActive(true);
        });

        _txtTopDesc.text = Global.getText("UI_Town_Tutorial_3");
        _txtTopTitle.text = Global.getText("UI_Town_Tutorial_title_3");
    }

    void Step3() {
        if (_step3Start) {
            _goBottomBg.transform.DOLocalMoveY(_upPos, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
                _btnList[3].SetActive(true);
            });

            _txtDesc.text = Global.getText("UI_Town_Tutorial_4");
            _txtTitle.text = Global.getText("UI_Town_Tutorial_title_4");
        }
        else {
            Util.CallFuncAfterTime(3.0f, () => {
                _goBottomBg.transform.DOLocalMoveY(_upPos, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
                    _btnList[3].SetActive(true);
                });

                _txtDesc.text = Global.getText("UI_Town_Tutorial_4");
                _txtTitle.text = Global.getText("UI_Town_Tutorial_title_4");
            });
        }
    }

    void Step4() {
            _goBottomBg.transform.DOLocalMoveY(_upPos, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
                _btnList[4].SetActive(true);
            });
            _txtDesc.text = Global.getText("UI_Town_Tutorial_5");
            _txtTitle.text = Global.getText("UI_Town_Tutorial_title_5");
    }

    void Step5() {
            _goBottomBg.transform.DOLocalMoveY(_upPos, 0.7f).SetEase(Ease.OutBack);
            _txtDesc.text = string.Empty;
            _txtTitle.text = string.Empty;

            _txtSucc1.SetActive(true);
            _txtSucc2.SetActive(true);

            // The success text is filled with WorkerTime from the first extraValDts row.
            _txtSucc1.GetComponent<Text>().text = string.Format(Global.getText("UI_Town_Tutorial_TopDesc"), DBLoader.extraValDts[0].WorkerTime);
            _txtSucc2.GetComponent<Text>().text = Global.getText("UI_Town_Tutorial_Succ");

            // The background catcher appears only after 3 s, so the success text stays up before a
            // click can close it.
            Util.CallFuncAfterTime(3.0f, () => {
                _goBackGround.SetActive(true);
            });
    }

    /// <summary>
    /// Only step 6, reached after Step5, closes the tutorial: the panel slides out, the notice
    /// layout hides, the top bar returns to the front and the shadow turns off. Any click also
    /// hides the background catcher.
    /// </summary>
    public void OnClickBackGround() {
        switch (_step) {
            case 6: {
                    _goBottomBg.transform.DOLocalMoveY(_downPos, 0.7f).SetEase(Ease.InOutBack).OnComplete(() => {
                        GameSceneClass._gTownUiRoot._goNotiLayout.SetActive(false);
                        GameSceneClass._gTopBarUiRoot.transform.SetAsLastSibling();
                        _goShadow.SetActive(false);
                    });
                    break;
                }
        }
        _goBackGround.SetActive(false);
    }

    void IconImageOn() {
        for(int i = 0; i < _goImgList.Length; i++) {
            if(i == _step) {
                _goImgList[i].SetActive(true);
            } else {
                _goImgList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Changes only the alpha, 0 or 0.5, and keeps the shadow's RGB.
    /// </summary>
    public void ShadowBgActive(bool active) {
        if (!active) {
            _backShadow.color = new Color(_backShadow.color.r, _backShadow.color.g, _backShadow.color.b, 0);
        } else {
            _backShadow.color = new Color(_backShadow.color.r, _backShadow.color.g, _backShadow.color.b, 0.5f);
        }
    }
}
