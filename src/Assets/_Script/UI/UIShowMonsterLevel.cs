/*
 * Rewrites the monster-level label every frame from UserData._myWaveData while a game instance
 * exists.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UIShowMonsterLevel : MonoBehaviour
{
	public Text _MonLevelText;

	private StringBuilder _mySb;

	private void Awake()
	{
		_mySb = new StringBuilder();
	}

	private void Update()
	{
		if (GameSceneClass._gMGGame != null)
		{
			_mySb.Remove(0, _mySb.Length);
			_mySb.AppendFormat("몬스터 레벨 : {0}", UserData._myWaveData.monLevel);
			_MonLevelText.text = _mySb.ToString();
		}
	}
}
