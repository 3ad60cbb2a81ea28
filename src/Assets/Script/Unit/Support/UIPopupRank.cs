/*
 * Ranking list that fills a scroll view with cloned cells from a server request. The My and World
 * toggles show or hide the popup. When a toggle is turned on and no request is running, it calls
 * MakeCellByRankProtocolType. That method clears old cells, shows a loading bar and holds
 * _bNowLoading until the callback builds the rows. The My view numbers rows from the player's own
 * rank and scrolls to the player's row, while the World view numbers the top list from 1.
 * Disabling the popup clears every cell except the template.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPopupRank : MonoBehaviour
{
    /// <summary>
    /// Template cell. makeOneCell clones it, and deleteCell keeps any child whose name matches it.
    /// </summary>
    public UIRankCell _cellClone;
    public ScrollRect _scrollRt;
    private Transform _contentsTrm;
    public Image _loadingBarImg;
    public Button _btnGetMyRank;
    public Button _btnGetWorldRank;

    /// <summary>
    /// Blocks a new request from the toggles while one is running; reset to false on each enable.
    /// </summary>
    private bool _bNowLoading;

    void Awake()
    {
        _contentsTrm = _scrollRt.content;
    }

    void OnEnable()
    {
        _bNowLoading = false;
    }

    void OnDisable()
    {
        deleteCell();
    }

    public void MakeCellByRankProtocolType(eRankType _rType)
    {
        deleteCell();
        _loadingBarImg.gameObject.SetActive(true);

        _bNowLoading = true;
        //버튼 눌렀을 때 프로토콜 통신을 실행한다.
        if (_rType == eRankType.My)
        {
            GameSceneClass._gNetworkManager.Protocol_rank_get_my_wave_Req((myInfo, rangeInfos) =>
            {
                _loadingBarImg.gameObject.SetActive(false);

                int startIdx = 0;
                int selectIdx = 0;
                // Finds the 1-based position of the player's entry in the returned range. Setting
                // n to the length ends the loop early.
                for (int n = 0; n < rangeInfos.Length; n++)
                {
                    if (myInfo.ca_uid.Equals(rangeInfos[n].ca_uid))
                    {
                        startIdx = n + 1;
                        n = rangeInfos.Length;
                    }
                }

                // Example: rank 50 with the player at position 3 gives startIdx 47, so rows
                // display 48, 49, 50 and so on, because makeOneCell adds 1. If the player is not
                // in the range, startIdx becomes the rank itself and numbering starts at rank+1.
                startIdx = System.Convert.ToInt32(myInfo.rank) - startIdx;

                print(string.Format("myInfo.Rank = {0}", myInfo.rank));
                for (int k = 0; k < rangeInfos.Length; k++)
                {
                    makeOneCell(startIdx + k, rangeInfos[k].ca_uid, rangeInfos[k].nickname, rangeInfos[k].score, rangeInfos[k].lv_enhance_avg);
                    if (UserData._CaUId.Equals(rangeInfos[k].ca_uid))
                    {
                        selectIdx = k;
                    }
                }

                _bNowLoading = false;

                // Each row is taken as 52.1 units tall, so selectIdx 3 scrolls the content up to
                // 156.3.
                _scrollRt.content.DOLocalMoveY(selectIdx * 52.1f, 0.4f).SetDelay(0.1f).OnComplete(() => {
                    print("_scrollRt.content : " + _scrollRt.content.localPosition);
                });
            });
        }
        else if (_rType == eRankType.World)
        {
            GameSceneClass._gNetworkManager.Protocol_rank_get_top_wave_Req((topRanks) =>
            {
                _loadingBarImg.gameObject.SetActive(false);
                for (int k = 0; k < topRanks.Length; k++)
                {
                    makeOneCell(k, topRanks[k].ca_uid, topRanks[k].nickname, topRanks[k].score, topRanks[k].lv_enhance_avg);
                }

                _bNowLoading = false;
            });
        }
    }

    void makeOneCell(int _idx, string _ca_uid, string _nickname, string _wave, string _enhanceLv)
    {
        GameObject __goClone = Instantiate(_cellClone.gameObject);
        __goClone.SetActive(true);
        // SetParent keeps world position by default, which is why localScale is reset to one
        // below.
        __goClone.transform.SetParent(_scrollRt.content);
        __goClone.name = string.Format("Rank_{0}", _idx);
        UIRankCell __rankCell = __goClone.GetComponent<UIRankCell>();
        // _idx is zero-based, so the cell displays _idx + 1. Wave and enhance level arrive as
        // strings and are parsed to ints here.
        __rankCell.MakeCell(_idx + 1, _nickname, System.Convert.ToInt32(_wave), System.Convert.ToInt32(_enhanceLv));
        __goClone.transform.localScale = Vector3.one;
        __goClone.SetActive(true);

        if (UserData._CaUId.Equals(_ca_uid)) {
            __rankCell.SelectCell();
        }
    }

    void deleteCell()
    {
        // Destroy takes effect at frame end, so the children stay in place and indexing by n still
        // reaches each one during the loop.
        for (int n = 0; n < _contentsTrm.childCount; n++)
        {
            GameObject __go = _contentsTrm.GetChild(n).gameObject;
            if (!__go.name.Equals(_cellClone.name))
            {
                Destroy(__go);
            }
        }
    }

    void OnClickNickEdit()
    {
        if (!_bNowLoading)
        {
            GameSceneClass._gLobbyUiRoot._nickEditPopupObj.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Visibility changes before the load check, so a toggle during a request still shows or hides
    /// the popup but starts no new request.
    /// </summary>
    public void OnClickGetMyRank(bool tgl)
    {
        gameObject.SetActive(tgl);

        if (!_bNowLoading)
        {
            if (tgl == true)
            {
                MakeCellByRankProtocolType(eRankType.My);
            }
        }
    }

    public void OnClickGetWorldRank(bool tgl)
    {
        gameObject.SetActive(tgl);

        if (!_bNowLoading)
        {
            if (tgl == true)
            {
                MakeCellByRankProtocolType(eRankType.World);
            }
        }
    }
}
