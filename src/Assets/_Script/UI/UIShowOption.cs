/*
 * Runs the options popup: sound and effect toggles, store and community links, the notice popup,
 * mail and closing. Each button's listener passes its own GameObject to btnClick, which matches it
 * against _myButtons and chooses an action by the object's name. Toggle states are stored in
 * Environments and saved through PlayerPrefEx.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UIShowOption : UIPopup
{
	public GameObject _bgmImg;

	public GameObject effImg;

	private StringBuilder _mySb;

	private StringBuilder _sb;

	public Button[] _myButtons;

	public Text _GameVersionText;

	public override void Awake()
	{
		base.Awake();
		_sb = new StringBuilder();
		_mySb = new StringBuilder();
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

	public override void OnEnable()
	{
		base.OnEnable();
		// A value of 1 means on; the images are shown when their setting is off.
		_bgmImg.SetActive(Environments._bgmOn != 1);
		effImg.SetActive(Environments._effOn != 1);
		_GameVersionText.text = "ver. " + DBLoader.gameVersionDts[0].GameVer;
		// Moving the top bar to the last sibling makes it draw above this popup.
		GameSceneClass._gTopBarUiRoot.transform.SetAsLastSibling();
	}

	private void btnClick(GameObject inGo)
	{
		for (int i = 0; i < _myButtons.Length; i++)
		{
			if (inGo != _myButtons[i].gameObject)
			{
				continue;
			}
			if (inGo.name.Equals("BgmButton"))
			{
				if (Environments._bgmOn == 1)
				{
					Environments._bgmOn = 0;
					_bgmImg.SetActive(true);
					MGSound.instance.stopBgm();
				}
				else
				{
					Environments._bgmOn = 1;
					_bgmImg.SetActive(false);
					// On re-enabling, background music matches the current scene: battle music in
					// Game, lobby music elsewhere.
					if (MGScene.instance._curScene.Equals(eSceneName.Game))
					{
						MGSound.instance.playBgm("BGM_Battle");
					}
					else
					{
						MGSound.instance.playBgm("BGM_Lobby");
					}
				}
				PlayerPrefEx.setInt("BgmOn", Environments._bgmOn);
				break;
			}
			else if (inGo.name.Equals("EffButton"))
			{
				if (Environments._effOn == 1)
				{
					Environments._effOn = 0;
					effImg.SetActive(true);
				}
				else
				{
					Environments._effOn = 1;
					effImg.SetActive(false);
					// The sample effect plays only when effects are switched back on.
					MGSound.instance.playEff("effect_etc_summon");
				}
				PlayerPrefEx.setInt("EffOn", Environments._effOn);
				break;
			}
			else if (inGo.name.Equals("RateusButton"))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.towergame");
				gameObject.SetActive(false);
				break;
			}
			else if (inGo.name.Equals("NoticeButton"))
			{
				GameSceneClass._gUIServerNotiPopup.Init(true);
				break;
			}
			else if (inGo.name.Equals("CafeButton"))
			{
				Application.OpenURL("https://support.example/hc/en-us/community/topics");
				gameObject.SetActive(false);
				break;
			}
			else if (inGo.name.Equals("QuestionButton"))
			{
				Util.SendMailEvent();
				gameObject.SetActive(false);
				break;
			}
			else if (inGo.name.Equals("ButtonClose"))
			{
				OnClose();
				break;
			}
		}
	}
}
