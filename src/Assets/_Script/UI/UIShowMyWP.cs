/*
 * Shows the Team1 WP value as a whole-number label and as a slider fill fraction, with divider
 * lines spaced across the gauge.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UIShowMyWP : MonoBehaviour
{
	public Text _myWPText;

	public Slider _mySlider;

	private int _prevWPInt;

	private int _curWPInt;

	private StringBuilder _mySb;

	public Transform _temp;

	public Transform[] _gageLine;

	private void Awake()
	{
		_mySb = new StringBuilder();
		Global._wpIconPos = _temp.position;
		float lineGap = 400f / Environments._maxWP;
		for (int i = 0; i < _gageLine.Length; i++)
		{
			if (i < Environments._maxWP - 1f)
			{
				_gageLine[i].gameObject.SetActive(true);
				_gageLine[i].localPosition = new Vector2(lineGap * (i + 1), _gageLine[i].localPosition.y);
			}
		}
	}

	private void Start()
	{
		// Starting WP is 5% of the maximum per mana upgrade: with _maxWP 10 and 4 upgrades, the
		// starting value is 2.
		GamePlayData._wpDic[eTeam.Team1] = Environments._maxWP * (UserTownData.GetManaHaveUpgradeCnt() * 0.05f);
	}

	private void Update()
	{
		if (GameSceneClass._gMGGame != null)
		{
			_curWPInt = Mathf.FloorToInt(GamePlayData._wpDic[eTeam.Team1]);
			// The label is rebuilt only when the floored value changes; since _prevWPInt starts at
			// 0, the first write happens once it differs from 0.
			if (_prevWPInt != _curWPInt)
			{
				_mySb.Remove(0, _mySb.Length);
				_mySb.AppendFormat("{0}", _curWPInt);
				_myWPText.text = _mySb.ToString();
				_prevWPInt = _curWPInt;
			}
			// The slider is updated every frame so partial WP still shows in the fill.
			_mySlider.value = GamePlayData._wpDic[eTeam.Team1] / Environments._maxWP;
		}
	}
}
