/*
 * Rating popup with five star buttons. Each star button calls SetStarColor with its count, which
 * paints that many stars light yellow and the rest white, and stores the count. Awake starts it at
 * five. Confirm opens the store page for four or five stars and otherwise calls
 * Util.SendMailEvent(true), then hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopupRateUs : UIPopup
{
    public GameObject[] _starIconBtns;
    public Button _rateUsOkBtn;

    public Image[] starImgs;

    //UI 별 갯수
    private int clickedStarNum;

    /// <summary>
    /// _starIconBtns needs at least five entries, one for each star handler.
    /// </summary>
    public override void Awake()
    {
        if (_starIconBtns != null)
        {
            _starIconBtns[0].GetComponent<Button>().onClick.AddListener(OnClickStar1);
            _starIconBtns[1].GetComponent<Button>().onClick.AddListener(OnClickStar2);
            _starIconBtns[2].GetComponent<Button>().onClick.AddListener(OnClickStar3);
            _starIconBtns[3].GetComponent<Button>().onClick.AddListener(OnClickStar4);
            _starIconBtns[4].GetComponent<Button>().onClick.AddListener(OnClickStar5);
        }

        if (_rateUsOkBtn != null)
        {
            _rateUsOkBtn.onClick.AddListener(OnClickRateUs);
        }

        //5성으로 초기화
        SetStarColor(5);
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    void OnClickStar1()
    {
        SetStarColor(1);
    }

    void OnClickStar2()
    {
        SetStarColor(2);
    }

    void OnClickStar3()
    {
        SetStarColor(3);
    }

    void OnClickStar4()
    {
        SetStarColor(4);
    }

    void OnClickStar5()
    {
        SetStarColor(5);
    }

    void OnClickRateUs()
    {
        // Example: 4 or 5 stars go to the store page; 1 to 3 go to the mail path.
        if(clickedStarNum > 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorteria.GrowTower");
        }
        else
        {
            Debug.LogWarning("###### SendMailEvent");
            Util.SendMailEvent(true);
        }

        Debug.LogWarning("###### clickedStarNum : " + clickedStarNum);

        // The count is set only in Awake and by star clicks, so reopening the popup keeps the last
        // selection.
        this.gameObject.SetActive(false);
    }

    void SetStarColor(int num)
    {
        for (int i = 0; i < starImgs.Length; i++)
        {
            starImgs[i].color = Color.white;
        }

        // num must not exceed starImgs.Length. For example, 3 colors indices 0, 1 and 2.
        for(int i = 0; i < num; i++)
        {
            starImgs[i].color = Environments._colorLightYellow;
        }

        clickedStarNum = num;
    }
}
