/*
 * Rewrites the label every frame with the kill count and the wave's monster total while a game
 * instance exists.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UIShowRemainMonster : MonoBehaviour
{
	public Text _myRemainMonText;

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
			_mySb.AppendFormat("몬스터 : {0} / {1}", MGGameStatistics._instance.checkKillMonster(), GameSceneClass._gMGGame._gWaveManager.monMaxNumInWave);
			_myRemainMonText.text = _mySb.ToString();
		}
	}
}
