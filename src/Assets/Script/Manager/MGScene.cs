/*
 * Persistent bootstrap object: in Awake it loads the game tables from Resources and the saved user
 * data, then creates the resident managers as its children. It also saves user data whenever the
 * app pauses or quits. A scene change goes through the Loading scene: changeSceneWithLoading
 * records the target and loads Loading, keepLoadingObj keeps the loading UI's root alive across
 * loads, and changeSceneToMain, when called, commits the target, destroys that root and spawns
 * MGGame. changeSceneToGame then swaps the lobby UI for the game UI inside the same scene.
 */
using System.Collections;
using GameDataEditor;
using NiobiumStudios;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MGScene : MonoBehaviour
{
    public static MGScene instance;

    public Transform _uiRootTransform;
    public Transform _subUiTs;
    public eSceneName _curScene;
    public bool _tutirial;

    private eSceneName _nextScene;
    private GameObject _loadingObj;

    private void Awake()
    {
        instance = this;
        // DontDestroyOnLoad carries the whole hierarchy, so every manager that addManager parents
        // under this object also survives the scene change that Start begins.
        DontDestroyOnLoad(gameObject);

        //데이터 로드
        GDEDataManager.Init("gde_data");
        DBLoader.Init();
        DBLoader.Load();
        DBLoader.setPrefabDic(Resources.LoadAll("Prefabs"));
        DBLoader.setSpriteDic(Resources.LoadAll<Sprite>("Sprites"));
        DBLoader.setSSDataAssetDic(Resources.LoadAll<SkeletonDataAsset>("Spine/Units"));
        DBLoader.setSpineBldgAssetDic(Resources.LoadAll<SkeletonDataAsset>("Spine/Buildings"));

        UserData.LoadData();

        //상주 매니저
        addManager<MGSound>();
        addManager<MGRes>();
        addManager<NetworkManager>();
        addManager<AdNetworkManager>();
        addManager<TimedRewards>();
        MGGameStatistics._instance = new MGGameStatistics();
    }

    private void Start()
    {
        changeSceneWithLoading(eSceneName.Lobby);
    }

    //백그라운드로 갈 때, 종료할 때 저장
    private void OnApplicationPause(bool pause)
    {
        if (pause)
            UserData.SaveAllData();
    }

    private void OnApplicationQuit()
    {
        UserData.SaveAllData();
    }

    /// <summary>
    /// Each manager gets its own GameObject named after its type, for example MGSound. It is
    /// parented with worldPositionStays false, so it keeps local transform values under this
    /// object.
    /// </summary>
    private T addManager<T>() where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.SetParent(transform, false);
        return go.AddComponent<T>();
    }

    public void changeSceneWithLoading(eSceneName scene)
    {
        _nextScene = scene;
        SceneManager.LoadScene("Loading");
        // The coroutine runs on this persistent object, so it keeps running while the current
        // scene is replaced.
        StartCoroutine(keepLoadingObj());
    }

    //로딩 화면은 MainScene 로드 후에도 유지 (LoadScene 은 다음 프레임에 로드됨)
    private IEnumerator keepLoadingObj()
    {
        yield return null;
        // The loop climbs from the UIRootLoading component to the top of its hierarchy, because
        // Unity's DontDestroyOnLoad only works on root objects.
        Transform ts = FindObjectOfType<UIRootLoading>().transform;
        while (ts.parent != null)
        {
            ts = ts.parent;
        }
        _loadingObj = ts.gameObject;
        DontDestroyOnLoad(_loadingObj);
    }

    public void changeSceneToMain()
    {
        // _nextScene becomes _curScene only here, so _curScene still holds the previous scene
        // while the Loading scene is showing.
        _curScene = _nextScene;
        Destroy(_loadingObj);
        new GameObject("MGGame").AddComponent<MGGame>();
    }

    //로비 -> 전투 UI (같은 MainScene)
    public void changeSceneToGame()
    {
        _curScene = eSceneName.Game;
        // playCount goes up on every switch from the lobby into battle.
        UserData._myAutoBalData.playCount++;
        Transform lobby = GameSceneClass._gLobbyUiRoot.transform;
        lobby.gameObject.SetActive(false);
        // The game UI is found by name as a sibling of the lobby root, so both roots must share
        // the same parent.
        lobby.parent.Find("UIRootGame").gameObject.SetActive(true);
    }
}
