/*
 * Runs the item tutorial as a chain of steps. Controller picks each step's content from _step, and
 * MoveOn slides the panel up; one second later it unlocks input and shows the pointing hand. A
 * click on the button or the panel does that step's action, advances _step and slides the panel
 * down, and the end of that slide calls Controller again. _step, _imgStep and _handStep are
 * counters shared by these methods and advanced at fixed points, so which image and hand appear
 * depends on this call order. At _step 5 the object destroys itself; while it exists, the global
 * game status is Tutorial.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIItemTutorial : MonoBehaviour
{
    public GameObject _pnGemDrag;
    public Image _mainBgImage;
    public Transform _mainTrm;
    public GameObject[] _imgList;
    public GameObject[] _btnList;
    public GameObject _panel;
    public Text _txtDesc;
    public Text _txtTitle;

    public int _step = 0;
    public int _imgStep = 0;
    /// <summary>
    /// Index of the next hand in _btnList to show. MoveOn's callback shows it and then increments
    /// it, and Step2 also increments it before the panel opens.
    /// </summary>
    public int _handStep = 0;
    float openPosY = 11;
    float hidePosY = -350;
    /// <summary>
    /// 이벤트 탈 때 true
    /// </summary>
    bool _touch = false;

    private void Awake()
    {
        GameSceneClass._gUIItemTutorial = this;
    }

    private void Start()
    {
        // First run only: grants one item with number 11 and bumps the tutorial step, so a restart
        // does not grant it again. _idx takes the list count before the add, so with 3 items it
        // becomes 3, matching its list position.
        if (UserItemData._tutorialStep == 0)
        {
            Item item = new Item();
            item._iNo = 11;
            item._idx = UserItemData._myItemBoxList.Count;
            UserItemData._myItemBoxList.Add(item);
            
            UserItemData._tutorialStep++;
            UserItemData.SaveData();
        }
        Controller();
        Global._gameStat = eGameStatus.Tutorial;
    }

    private void OnDisable()
    {
        // Disabling or destroying the tutorial restores the normal playing status.
        Global._gameStat = eGameStatus.Playing;
    }

    private void OnEnable()
    {
        // The last sibling draws on top of the other children of the same parent.
        this.transform.SetAsLastSibling();
    }

    public void OnGemDrag()
    {
        this._mainBgImage.enabled = false;
        _pnGemDrag.SetActive(true);
    }

    public void OffGemDrag()
    {
        this._mainBgImage.enabled = true;
        _pnGemDrag.SetActive(false);
    }

    public void MoveOn()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(_mainTrm.DOLocalMoveY(openPosY, 0.7f, false).SetEase(Ease.InBack));
        // The callback at 1 s fires after the 0.7 s slide ends, so clicks are ignored until the
        // panel is fully open.
        seq.InsertCallback(1f, () =>
        {
            _touch = true;
            HandActive();
            // Incremented after showing, so the next opening shows the following hand.
            _handStep++;
        });
    }

    // 인스펙터에 이벤트
    public void OnClickBtn()
    {
        if (!_touch)
            return;
        _touch = false;
        HandActive(false);
        // Acts for the step just finished, before _step advances. Cases 0 and 3 raise this object
        // again because they open other UI that could otherwise draw over it.
        switch (_step)
        {
            case 0:
                GameSceneClass._gLobbyUiRoot.tglItem.isOn = true;
                this.transform.SetAsLastSibling();
                break;
            case -1:
                break;
            case 1:
                GameSceneClass._gUIItemBoxBoard._boxList[0]._btnOpen.onClick.Invoke();
                GameSceneClass._gUIItemBoard._tab[1].isOn = true;
                break;
            case 2:
                OffGemDrag();
                break;
            case 3:
                GameSceneClass._gUIItemBoard.Tutorial();
                this.transform.SetAsLastSibling();
                break;
            case 4:
                break;
        }
        _step++;
        // The panel slides out, and only on completion does Controller load the next step, so the
        // content changes while the panel is hidden.
        _mainTrm.DOLocalMoveY(hidePosY, 0.7f, false).SetEase(Ease.InBack).OnComplete(delegate () {
            Controller();
        });
    }

    /// <summary>
    /// Advances like OnClickBtn but without any step-specific action.
    /// </summary>
    public void OnClickPanel()
    {
        if (!_touch)
            return;
        HandActive(false);
        _touch = false;
        _step++;
        _mainTrm.DOLocalMoveY(hidePosY, 0.7f, false).SetEase(Ease.InBack).OnComplete(delegate () {
            Controller();
        });
    }

    public void Controller()
    {
        switch (_step)
        {
            case 0:
                Step0();
                break;
            case -1:
                Step1();
                break;
            case 1:
                Step2();
                break;
            case 2:
                Step3();
                break;
            case 3:
                Step4();
                break;
            case 4:
                Step5();
                break;
            case 5:
                // Returning skips MoveOn, so no tween is started on an object being destroyed.
                Destroy(this.gameObject);
                return;
        }
        MoveOn();
    }

    public void ImgActive(bool active = true)
    {
        // Shows only the image at _imgStep; if _imgStep is out of range, all images are hidden.
        for (int i = 0; i < _imgList.Length; i++)
        {
            if (active)
            {
                _imgList[i].SetActive(i == _imgStep);
            }
            else
            {
                _imgList[i].SetActive(false);
            }
        }
    }

    public void HandActive(bool active = true)
    {
        for (int i = 0; i < _btnList.Length; i++)
        {
            if (active)
            {
                _btnList[i].SetActive(i == _handStep);
                // The fourth hand (index 3), shown during the gem-drag step, moves +100 on local x
                // over 1.5 s after a 0.5 s delay, looping endlessly and restarting each loop from
                // the x captured here.
                if (i == 3 && i == _handStep)
                {
                    float posX = _btnList[i].transform.localPosition.x;
                    Sequence seq = DOTween.Sequence();
                    seq.SetLoops(-1);
                    seq.Append(_btnList[i].transform.DOLocalMoveX(posX + 100, 1.5f, false).SetDelay(0.5f));
                }
            }
            else
            {
                _btnList[i].SetActive(false);
            }
        }
    }

    public void Step0()
    {
        _txtDesc.text = Global.getText("UI_Item_Tutorial_0");
        ImgActive();
        // With an image shown, the text shifts right (description to 100, title to 66); steps
        // without an image centre both at x 0.
        this._txtDesc.transform.localPosition = new Vector3(100, _txtDesc.transform.localPosition.y);
        this._txtTitle.transform.localPosition = new Vector3(66, _txtTitle.transform.localPosition.y);
        // _imgStep advances after display, so Step2 shows image 1, and Step3 advances it again to
        // image 2.
        _imgStep++;
    }
    public void Step1()
    {
        Controller();
        _txtDesc.text = Global.getText("UI_Item_Tutorial_1");
        ImgActive(false);
        this._txtDesc.transform.localPosition = new Vector3(0, _txtDesc.transform.localPosition.y);
        this._txtTitle.transform.localPosition = new Vector3(0, _txtTitle.transform.localPosition.y);
        HandActive();
        _handStep++;
    }

    public void Step2()
    {
        _txtDesc.text = Global.getText("UI_Item_Tutorial_2");
        this._txtDesc.transform.localPosition = new Vector3(100, _txtDesc.transform.localPosition.y);
        this._txtTitle.transform.localPosition = new Vector3(66, _txtTitle.transform.localPosition.y);
        _handStep++;
        ImgActive();
    }

    public void Step3()
    {
        _txtDesc.text = Global.getText("UI_Item_Tutorial_3");
        this._txtDesc.transform.localPosition = new Vector3(100, _txtDesc.transform.localPosition.y);
        this._txtTitle.transform.localPosition = new Vector3(66, _txtTitle.transform.localPosition.y);
        _imgStep++;
        ImgActive();
        // The gem-drag panel replaces the main background until OnClickBtn at step 2 calls
        // OffGemDrag.
        OnGemDrag();
    }

    public void Step4()
    {
        _txtDesc.text = Global.getText("UI_Item_Tutorial_5");
        this._txtDesc.transform.localPosition = new Vector3(0, _txtDesc.transform.localPosition.y);
        this._txtTitle.transform.localPosition = new Vector3(0, _txtTitle.transform.localPosition.y);
        ImgActive(false);
    }

    public void Step5()
    {
        _txtDesc.text = Global.getText("UI_Item_Tutorial_4");
        this._txtDesc.transform.localPosition = new Vector3(0, _txtDesc.transform.localPosition.y);
        this._txtTitle.transform.localPosition = new Vector3(0, _txtTitle.transform.localPosition.y);
        ImgActive(false);
        HandActive(false);
        // _panel appears for the final step; the next accepted click moves _step to 5, and
        // Controller then destroys the tutorial.
        _panel.SetActive(true);
    }
}
