/*
 * Fills one ranking row; MakeCell resets the background to white, so a reused cell loses any
 * earlier SelectCell highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRankCell : MonoBehaviour
{
    public Text _txtRank;
    public Text _txtNickname;
    public Text _txtWave;
    public Text _txtEnhanceLv;
    public Image _imgBg;

    public void MakeCell(int rank, string nickname, int wave, int enhanceLv)
    {
        _txtRank.text = rank.ToString();
        _txtNickname.text = nickname;
        _txtWave.text = "WAVE " + wave;
        _txtEnhanceLv.text = enhanceLv.ToString();
        _imgBg.color = Color.white;
    }

    //내 순위 표시
    public void SelectCell()
    {
        _imgBg.color = new Color(1f, 0.92f, 0.5f, 1f);
    }
}
