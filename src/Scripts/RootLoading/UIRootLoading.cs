/*
 * Loading screen driven by a reflection-based state machine. NextState turns _myStat plus "State"
 * into a method name and starts that coroutine, which loops until _myStat changes and then calls
 * NextState again. The order is None, Unload, GotoScene, Done: unused assets are unloaded and
 * garbage collected, MainScene loads asynchronously for at least one second, then MGScene takes
 * over. Start also picks the layout from the static _gLoadingType, a random spine skeleton, and
 * the next tooltip in turn.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIRootLoading : MonoBehaviour
{
	private AsyncOperation _unLoadDone;

	private AsyncOperation _loadLevelDone;

	public eLoadingStatus _myStat;

	private StringBuilder _sb;

	private float _myTimeLimit;

	public static int _gLoadingType;

	public GameObject[] _loadingTypeObj;

	public GameObject[] _loadingTooltipObj;

	public Text _txtDesc;

	public SkeletonGraphic _spineImg;
	
	public SkeletonDataAsset[] _loadingSpineRes;

	private void Awake()
	{
		// The global status reads Lodding while this object is enabled and returns to Playing when
		// it is disabled.
		Global._gameStat = eGameStatus.Lodding;
		_sb = new StringBuilder();
	}

	private void OnDisable()
	{
		Global._gameStat = eGameStatus.Playing;
	}

	private void Start()
	{
		_myStat = eLoadingStatus.None;
		for (int i = 0; i < _loadingTypeObj.Length; i++)
		{
			_loadingTypeObj[i].SetActive(false);
		}
		// _gLoadingType must be a valid index into _loadingTypeObj before this scene starts.
		_loadingTypeObj[_gLoadingType].SetActive(true);

		_spineImg.startingAnimation = "Move";
		_spineImg.startingLoop = true;
		_spineImg.skeletonDataAsset = _loadingSpineRes[UnityEngine.Random.Range(0, _loadingSpineRes.Length)];
		_spineImg.Initialize(true);
		// Turning the object off and on again runs its disable and enable callbacks after the new
		// skeleton has been assigned.
		_spineImg.gameObject.SetActive(false);
		_spineImg.gameObject.SetActive(true);

		for (int j = 0; j < _loadingTooltipObj.Length; j++)
		{
			_loadingTooltipObj[j].SetActive(false);
		}
		// The post-increment shows the current tooltip and then advances the index, wrapping at
		// the array length. With three tooltips, the order is 0, 1, 2, 0.
		_loadingTooltipObj[Environments._tooltipCount++].SetActive(true);
		if (Environments._tooltipCount >= _loadingTooltipObj.Length)
		{
			Environments._tooltipCount = 0;
		}
		NextState();
	}

	private IEnumerator NoneState()
	{
		// The state is set before the loop, so the loop never waits and control passes straight to
		// Unload.
		_myStat = eLoadingStatus.Unload;
		while (_myStat == eLoadingStatus.None)
		{
			yield return null;
		}
		NextState();
	}

	private IEnumerator UnloadState()
	{
		_unLoadDone = Resources.UnloadUnusedAssets();
		GC.Collect();

		while (_myStat == eLoadingStatus.Unload)
		{
			if (_unLoadDone.isDone)
			{
				_myStat = eLoadingStatus.GotoScene;
			}
			yield return null;
		}
		NextState();
	}

	private IEnumerator GotoSceneState()
	{
		_loadLevelDone = SceneManager.LoadSceneAsync("MainScene");
		// Holds the screen for at least one second. If the scene finishes loading after 0.3
		// seconds, the state stays GotoScene until the timer reaches zero.
		_myTimeLimit = 1f;
		while (_myStat == eLoadingStatus.GotoScene)
		{
			_myTimeLimit -= Time.deltaTime;
			if (_loadLevelDone.isDone && _myTimeLimit <= 0f)
			{
				_myStat = eLoadingStatus.Done;
			}
			yield return null;
		}
		NextState();
	}

	private IEnumerator DoneState()
	{
		MGScene.instance.changeSceneToMain();
		// Nothing in this class changes _myStat away from Done, so this loop ends only if other
		// code changes it.
		while (_myStat == eLoadingStatus.Done)
		{
			yield return null;
		}
		NextState();
	}

	private void NextState()
	{
		// Reuses one buffer for the name. For example, the Unload status produces "UnloadState",
		// which matches the private instance coroutine above.
		_sb.Remove(0, _sb.Length);
		_sb.Append(_myStat);
		_sb.Append("State");

		MethodInfo methodInfo = GetType().GetMethod(_sb.ToString(), BindingFlags.Instance | BindingFlags.NonPublic);
		StartCoroutine((IEnumerator)methodInfo.Invoke(this, null));
	}
}
