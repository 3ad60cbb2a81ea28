/*
 * Handles the pause menu buttons. Resume restores the game status. Restart and Main Menu both load
 * the Lobby scene and take one off the play count, which is never allowed below 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowPause : MonoBehaviour
{
	public Button[] _myButtons;

	private void Awake()
	{
		if (_myButtons == null)
		{
			return;
		}
		foreach (Button button in _myButtons)
		{
			GameObject btnObj = button.gameObject;
			button.GetComponent<Button>().onClick.RemoveAllListeners();
			button.GetComponent<Button>().onClick.AddListener(delegate
			{
				btnClick(btnObj);
			});
		}
	}

	private void btnClick(GameObject inGo)
	{
		for (int i = 0; i < _myButtons.Length; i++)
		{
			if (inGo != _myButtons[i].gameObject)
			{
				continue;
			}
			if (inGo.name.Equals("ResumeButton"))
			{
				GameSceneClass._gTopBarUiRoot.setGameStatus();
				MGSound._instance.playEff("fx_click_02");
				break;
			}
			else if (inGo.name.Equals("RestartButton") || inGo.name.Equals("MainMenuButton"))
			{
				GameSceneClass._gTopBarUiRoot.setGameStatus();
				// Lowers the play count for an abandoned run and clamps it at 0.
				UserData._myAutoBalData.playCount--;
				if (UserData._myAutoBalData.playCount <= 0)
				{
					UserData._myAutoBalData.playCount = 0;
				}
				MGScene.instance.changeSceneWithLoading(eSceneName.Lobby);
				MGSound._instance.playEff("fx_click_02");
				break;
			}
		}
	}
}
