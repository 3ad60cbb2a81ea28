/*
 * Shows one talent's upgrade count, completion and lock state. UpdateCell reads the talent row and
 * the user's upgrade count, sets the "n/max" text and shows the complete marker and line at max. A
 * non-BASE talent stays locked and grayed until the talent at the previous index is maxed, so the
 * talent data order defines the unlock chain.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITalentsCell : MonoBehaviour
{
	public Text _txtUpgradeCnt;

	public GameObject _goLock;
	public GameObject _goComplete;
	public GameObject _goLine;

	public Button _btnIcon;

	public int _idx;

	void Awake()
	{
		_btnIcon = GetComponent<Button>();
		_goComplete.SetActive(false);
	}

	public void UpdateCell(int idx)
	{
		GameDataEditor.GDETalentsData talDt = DBLoader.GetTalentsData(idx);

		_idx = idx;

		int upgradeCnt = UserData.GetTalentsUpgrade(talDt.IndexName);
		int maxCnt = DBLoader.GetTalentsData(idx).MaxCnt;

		_txtUpgradeCnt.text = string.Format("{0}/{1}", upgradeCnt, maxCnt);

		_goComplete.SetActive(upgradeCnt >= maxCnt);

		if(_goLine != null)_goLine.SetActive(upgradeCnt >= maxCnt);

		// BASE talents never change their lock here and keep the prefab state.
		if(talDt.Type != "BASE")
		{
			GameDataEditor.GDETalentsData prevTalDt = DBLoader.GetTalentsData(idx-1);

			int prevUpgradeCnt = UserData.GetTalentsUpgrade(prevTalDt.IndexName);

			if(prevUpgradeCnt >= prevTalDt.MaxCnt)
			{
				_goLock.SetActive(false);
				GetComponent<Image>().material = null;
			}
			else
			{	
				_goLock.SetActive(true);
				GetComponent<Image>().material = MGRes.instance.GetGrayMaterial();
			}
		}
	}




}
