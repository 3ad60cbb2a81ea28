/*
 * Sets up the game's objects and runs its frames so that code can drive the game the way a player
 * would. Start and Reopen reset the engine world and the game's statics, register the prefab and
 * scene builders, create the MGScene object and run frames until the lobby's game object exists;
 * Reload waits the same way after a scene change. The builders put each prefab and scene together
 * from named child objects and connect buttons to the game's handlers, and Lock marks what a tap
 * can't reach. Click, Tap and BackKey act as input, and Reachable refuses a tap on anything
 * hidden, disabled or under an active lock.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UIRootGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays Unity's part: prefabs, scenes, the first object and the frames.
public static class GameHost
{
    /// <summary>
    /// one frame is about 0.0333 s, and every wait below counts in these frames: 900 frames are 30
    /// s of game time, 300 frames are 10 s.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    // a new player: nothing saved
    public static void Start()
    {
        // clearing every saved key first makes Start a first launch; Reopen alone keeps what the
        // last run saved.
        PlayerPrefs.DeleteAll();
        Reopen();
    }

    // the player opens the app again: a new process (fresh engine world, the game's statics as at start) over the saved PlayerPrefs
    public static void Reopen()
    {
        // the engine world is reset before the statics so that nothing from the last run is still
        // around.
        EngineLoop.Reset();
        ResetGameStatics();
        // prefabs and scenes are registered before MGScene exists, so that any prefab or scene it
        // asks for in its first frames already has a builder.
        RegisterPrefabs();
        RegisterScenes();
        new GameObject("MGScene").AddComponent<MGScene>();
        // the reset statics leave the timed-rewards list as its initializer made it, so this entry
        // is added on every start and reopen before the first frame runs.
        NiobiumStudios.TimedRewards.instance.rewards.Add(new NiobiumStudios.Reward { unit = "Wood&Ore", reward = 100 });
        // frames run until the lobby has set the game static. The check comes before each frame,
        // so if it is set by the time MGScene's object exists, no frame runs here.
        for (int i = 0; GameSceneClass._gMGGame == null; i++)
        {
            // i reaches 901 only after 901 frames with no game object, about 30 s of game time,
            // and then the wait gives up with an error instead of looping for ever.
            if (i > 900)
                throw new InvalidOperationException("the lobby did not come up");
            EngineLoop.RunFrame(FrameTime);
        }
        // two more frames after the game object appears, so that what was created in the frame
        // that set it also gets a frame of its own.
        RunFrames(2);
    }

    // every static field back to its default, then its type's static initializer run again
    static void ResetGameStatics()
    {
        // only the assembly that holds MGScene is reset; engine and library types keep their
        // statics.
        foreach (Type t in typeof(MGScene).Assembly.GetTypes())
        {
            // open generic types are skipped, since their statics belong to each constructed type.
            // Types with '<' in their name are skipped too.
            if (t.IsGenericTypeDefinition || t.Name.Contains('<'))
                continue;
            // DeclaredOnly takes each field once, from the type that declares it, since every type
            // in the assembly gets its own pass.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // consts can't be assigned and readonly fields are left alone here; the rest get
                // 0, false, a zeroed struct or null, like a fresh process.
                if (!f.IsLiteral && !f.IsInitOnly)
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            // only types with a static initializer have a TypeInitializer. Calling its code
            // directly runs the field initializers and static constructor body again, which puts
            // back the start values, readonly fields included.
            if (t.TypeInitializer != null)
                unsafe { ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
        }
    }

    // back to the lobby through the Loading scene
    public static void Reload()
    {
        // the current game object is kept so that the wait below can tell the new lobby's object
        // from the one the last lobby left behind.
        MGGame old = GameSceneClass._gMGGame;
        MGScene.instance.changeSceneWithLoading(eSceneName.Lobby);
        // the wait ends when the static holds a game object that is not the old one. After 300
        // frames, about 10 s, it also ends, with no error, and the two frames below still run.
        for (int i = 0; i < 300 && (GameSceneClass._gMGGame == old || GameSceneClass._gMGGame == null); i++)
            EngineLoop.RunFrame(FrameTime);
        RunFrames(2);
    }

    /// <summary>
    /// n of zero or less runs no frame.
    /// </summary>
    public static void RunFrames(int n)
    {
        for (int i = 0; i < n; i++)
            EngineLoop.RunFrame(FrameTime);
    }

    public static void RunSeconds(float s)
    {
        // a part frame rounds up: 0.05 s is 1.5 frames and runs 2.
        RunFrames((int)Math.Ceiling(s / FrameTime));
    }

    /// <summary>
    /// the button is checked first, then selected as it would be after a real tap, and then its
    /// listeners run through onClick.Invoke.
    /// </summary>
    public static void Click(Button b)
    {
        Reachable(b);
        EventSystem.current.SetSelectedGameObject(b.gameObject);
        b.onClick.Invoke();
    }

    // a tap on a toggle flips it, as Unity's does (its group may keep it on)
    public static void Tap(Toggle t)
    {
        Reachable(t);
        EventSystem.current.SetSelectedGameObject(t.gameObject);
        // setting isOn raises the toggle's onValueChanged, which is how SceneWiring shows a tab's
        // board and the item board opens a tab.
        t.isOn = !t.isOn;
    }

    // the phone's back key, down for one frame
    public static void BackKey()
    {
        // the key is pressed before the frame so that code reading input during that frame sees
        // it.
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.RunFrame(FrameTime);
    }

    // a player taps only what is there, shown, interactable and not under a lock
    static void Reachable(Selectable s)
    {
        // a destroyed object compares equal to null under Unity's rules, and the message then
        // names no object.
        if (s == null || !s.gameObject.activeInHierarchy || !s.interactable || Covered(s.transform))
            throw new InvalidOperationException("a player can't tap " + (s == null ? "a destroyed object" : s.name));
    }

    /// <summary>
    /// walks from t up to the root. At each level it checks the direct children of that transform,
    /// skipping the child the walk came from. Any active LockCover found there covers t.
    /// </summary>
    static bool Covered(Transform t)
    {
        // on the first pass from is null, so a lock inside t itself covers t. Example: the stone
        // lock made a child of the enhance button covers that button.
        for (Transform from = null; t != null; from = t, t = t.parent)
        {
            // only direct children are looked at, so a lock nested deeper under a sibling doesn't
            // count.
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                // activeSelf is enough, because every level of the walk is an ancestor of an
                // object already known to be active in the hierarchy. Example: a hero card's
                // lockObj covers the whole card, but lockHeroBtn, which sits under it, is reached
                // from the lock itself, so it skips the lock and stays tappable.
                if (c != from && c.gameObject.activeSelf && c.GetComponent<LockCover>() != null)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// scene builders run by name: "Loading" makes the loading screen and "MainScene" makes the
    /// lobby, town and in-game UI.
    /// </summary>
    public static void RegisterScenes()
    {
        SceneManager.RegisterScene("Loading", BuildLoading);
        SceneManager.RegisterScene("MainScene", BuildMain);
    }

    /// <summary>
    /// makes one prefab per ePrefabs value. Values the switch doesn't name still get a bare prefab
    /// object with no components added.
    /// </summary>
    public static void RegisterPrefabs()
    {
        foreach (ePrefabs k in Enum.GetValues(typeof(ePrefabs)))
        {
            // these values get no prefab at all.
            if (k == ePrefabs.None || k == ePrefabs.Castle || k == ePrefabs.towerMax || k == ePrefabs.heroStart || k == ePrefabs.heroMax)
                continue;
            // each prefab's path is "Prefabs/" followed by the value's name, for example
            // "Prefabs/MainCamera".
            GameObject go = Resources.CreatePrefab("Prefabs/" + k);
            // this relies on the enum's order: BaseBlank and every value after it are units, so
            // each gets a character component and its own kind.
            if (k >= ePrefabs.BaseBlank)
            {
                // BaseBlank is made a CONBoss and MinionHumanSword a CONMinionHumanSword; every
                // other unit gets a plain CONCharacter.
                CONCharacter ch = k == ePrefabs.BaseBlank ? go.AddComponent<CONBoss>()
                    : k == ePrefabs.MinionHumanSword ? go.AddComponent<CONMinionHumanSword>() : go.AddComponent<CONCharacter>();
                ch._myKind = k;
                continue;
            }
            switch (k)
            {
                case ePrefabs.MainCamera:
                    go.AddComponent<Camera>();
                    break;
                case ePrefabs.HeroBtnBattle:
                    go.AddComponent<Button>();
                    go.AddComponent<UIHeroBtnBattle>();
                    Path(go, "Frame/Hero").AddComponent<Image>();
                    break;
                case ePrefabs.NewHeroUx:
                    UIShowHeroBtn h = go.AddComponent<UIShowHeroBtn>();
                    // the card's level-up, equip and remove objects become buttons, and the
                    // level-up one gets a moneyText child.
                    CardButtons(h.levelupOnBtnObj, h.equipBtnObj, h.removeBtnObj);
                    // the lock is laid over the whole card, which covers all of the card's buttons
                    // while it is active.
                    Lock(h.lockObj, go.transform);
                    // the lock's own button is moved under the lock, so Covered's walk skips the
                    // lock for it and it can still be tapped.
                    h.lockHeroBtn.transform.SetParent(h.lockObj.transform, false);
                    // a lock made a child of the enhance button covers only that button.
                    Lock(h._goStoneLock, h._btnEnhanceUp.transform);
                    Path(go, "Frame/IMG_Icon/Hero").AddComponent<SkeletonGraphic>();
                    break;
                case ePrefabs.NewTowerUx:
                    UIShowTowerBtn t = go.AddComponent<UIShowTowerBtn>();
                    CardButtons(t.levelupOnBtnObj, t.equipBtnObj, t.removeBtnObj);
                    // three stars, Star0 to Star2.
                    Objs(t.starGradeObj.transform, "Star", 3);
                    Lock(t._goStoneLock, t._btnEnhance.transform);
                    Path(go, "Frame/IMG_Icon/Tower").AddComponent<SkeletonGraphic>();
                    break;
                case ePrefabs.UIMap:
                    // 50 stage buttons, Stage0 to Stage49.
                    go.AddComponent<UIMap>()._stageBtns = Comps<Button>(go.transform, "Stage", 50);
                    // CloseButtonWiring goes on a child so that its transform.parent is the popup
                    // itself.
                    Add<CloseButtonWiring>(go.transform, "CloseButton");
                    break;
                case ePrefabs.UIMapTutorial:
                    go.AddComponent<UIMapTutorial>()._goPages = Objs(go.transform, "Page", 2);
                    break;
                case ePrefabs.UIItemTutorial:
                    UIItemTutorial it = go.AddComponent<UIItemTutorial>();
                    // six images and six hands, paired by index.
                    it._imgList = Objs(go.transform, "Img", 6);
                    it._btnList = Objs(go.transform, "Hand", 6);
                    // each hand is given its Button before ItemTutorialWiring is added, since that
                    // wiring looks the Buttons up with GetComponent.
                    foreach (GameObject hand in it._btnList)
                        hand.AddComponent<Button>().gameObject.SetActive(false);
                    foreach (GameObject img in it._imgList)
                        img.SetActive(false);
                    // the panel likewise needs its Button before the wiring is added.
                    it._panel.AddComponent<Button>();
                    it._panel.SetActive(false);
                    it._pnGemDrag.SetActive(false);
                    go.AddComponent<ItemTutorialWiring>();
                    break;
                case ePrefabs.UIInfinityPopup:
                    go.AddComponent<UIInfinityPopup>();
                    Add<CloseButtonWiring>(go.transform, "CloseButton");
                    break;
                case ePrefabs.UIBossPopup:
                    go.AddComponent<UIBossPopup>()._champBtns = Comps<Button>(go.transform, "Champ", 5);
                    Add<CloseButtonWiring>(go.transform, "CloseButton");
                    break;
            }
        }
    }

    /// <summary>
    /// the level-up button gets a child named moneyText with a Text component.
    /// </summary>
    static void CardButtons(GameObject levelUp, GameObject equip, GameObject remove)
    {
        levelUp.AddComponent<Button>();
        Add<Text>(levelUp.transform, "moneyText");
        equip.AddComponent<Button>();
        remove.AddComponent<Button>();
    }

    public static void BuildLoading()
    {
        // each scene builder makes its own EventSystem, since Click and Tap select through
        // EventSystem.current.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject root = new GameObject("LoadingCanvas");
        UIRootLoading l = Add<UIRootLoading>(root.transform, "UIRootLoading");
        // two loading-type objects and five tooltips, named LoadingType0 to LoadingType1 and
        // Tooltip0 to Tooltip4.
        l._loadingTypeObj = Objs(l.transform, "LoadingType", 2);
        l._loadingTooltipObj = Objs(l.transform, "Tooltip", 5);
        l._loadingSpineRes = Resources.LoadAll<SkeletonDataAsset>("Spine/Units");
    }

    public static void BuildMain()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        List<GameObject> hide = new List<GameObject>();
        // each of these four popups is made only while its GameSceneClass static is null.
        if (GameSceneClass._gLevelUpBtn == null)
        {
            UILevelUp lv = new GameObject("UILevelUp").AddComponent<UILevelUp>();
            lv._cg = lv.gameObject.AddComponent<CanvasGroup>();
            Add<Button>(lv.transform, "10LvButton").onClick.AddListener(lv.OnClickLv10);
            Add<Button>(lv.transform, "100LvButton").onClick.AddListener(lv.OnClickLv100);
            // each popup is made active and added to hide; SceneWiring later deactivates
            // everything in hide.
            hide.Add(lv.gameObject);
        }
        if (GameSceneClass._gUIItemInfoPopup == null)
        {
            UIItemInfoPopup ip = new GameObject("UIItemInfoPopup").AddComponent<UIItemInfoPopup>();
            Transform t = ip.transform;
            ip._enhanceBtn.AddComponent<Button>();
            ip._imgList = Comps<Image>(t, "Img", 3);
            ip._txtName = Comps<Text>(t, "Name", 3);
            ip._ratingStarList = Comps<Text>(t, "Star", 5);
            ip._txtOptionList = Comps<Text>(t, "Option", 5);
            ip._txtGemOptionList = Comps<Text>(t, "GemOption", 5);
            ip._layout = Objs(t, "Layout", 3);
            ip._cell = Add<UIItemCell>(t, "Cell");
            ip._particle = Comps<ParticlePlay>(t, "Particle", 2);
            ip._identifyParicle = Add<ParticlePlay>(t, "IdentifyParticle");
            Add<Button>(t, "IdentifyButton").onClick.AddListener(ip.OnClickUnknown);
            Add<Button>(t, "RemoveButton").onClick.AddListener(ip.OnClickRemoveItem);
            Add<Button>(t, "CloseButton").onClick.AddListener(ip.OnClose);
            hide.Add(ip.gameObject);
        }
        if (GameSceneClass._gUIItemRemovePopup == null)
        {
            UIItemRemovePopup rp = new GameObject("UIItemRemovePopup").AddComponent<UIItemRemovePopup>();
            rp._itemImgList = Comps<Image>(rp.transform, "Img", 3);
            Add<Button>(rp.transform, "RemoveButton").onClick.AddListener(rp.OnClickRemove);
            Add<Button>(rp.transform, "CloseButton").onClick.AddListener(rp.OnClose);
            hide.Add(rp.gameObject);
        }
        if (GameSceneClass._gUIKeyPopup == null)
        {
            UIKeyPopup kp = new GameObject("UIKeyPopup").AddComponent<UIKeyPopup>();
            kp._txtPriceList = Comps<Text>(kp.transform, "Price", 3);
            kp._txtDescList = Comps<Text>(kp.transform, "Desc", 3);
            kp._btnShop.onClick.AddListener(kp.OnClickKeyBuy);
            for (int i = 0; i < 3; i++)
            {
                // k is copied in each pass so that every Pack button passes its own index, 0 to 2,
                // instead of the loop's last value.
                int k = i;
                Add<Button>(kp.transform, "Pack" + i).onClick.AddListener(() => kp.OnClickKeyBuy(k));
            }
            Add<Button>(kp.transform, "CloseButton").onClick.AddListener(kp.OnClose);
            hide.Add(kp.gameObject);
        }

        Transform c = new GameObject("Canvas").transform;
        UIRoot root = Add<UIRoot>(c, "UIRoot");
        // the alert is made inactive.
        root._simpleAlertClone = Add<UISimpleAlert>(root.transform, "UISimpleAlert", false);
        root._simpleAlertClone.gameObject.AddComponent<CanvasGroup>();

        UIRootLobby lobby = Add<UIRootLobby>(c, "UIRootLobby");
        Transform l = lobby.transform;
        lobby.popupCloseScreenObj.AddComponent<Button>();
        lobby.subPopupShadowObj.AddComponent<Button>();
        // tabs and boards go by index: base, hero, tower, shop, item. SceneWiring shows boards[i]
        // while tabs[i] is on, so the two arrays must keep the same order.
        GameObject[] tabObjs = { lobby.tabBtnBaseObj, lobby.tabBtnHeroObj, lobby.tabBtnTowerObj, lobby.tabBtnShopObj, lobby.tabBtnItemObj };
        // the base tab has no lock; each of the other four has its lock placed over it.
        GameObject[] tabLocks = { null, lobby._tabLockHeroObj, lobby._tabLockTowerObj, lobby._tabLockShopObj, lobby._tabLockItemObj };
        Toggle[] tabs = new Toggle[5];
        for (int i = 0; i < 5; i++)
        {
            tabs[i] = tabObjs[i].AddComponent<Toggle>();
            if (i > 0)
                Lock(tabLocks[i], tabObjs[i].transform);
        }
        // the base tab starts on.
        Group(l, "TabGroup", tabs);

        Transform frame = lobby.mainFrameObj.transform;
        UIBoard castle = Add<UIBoard>(frame, "CastleBoard");
        UIBoard heroBoard = Add<UIBoard>(frame, "HeroBoard");
        UITowerBoard towerBoard = Add<UITowerBoard>(frame, "TowerBoard");
        UIBoard shop = Add<UIBoard>(frame, "ShopBoard");
        lobby._lobbyBoards = new UIBoard[] { castle, heroBoard, towerBoard, shop };
        lobby._gridHeroObj.transform.SetParent(heroBoard.transform, false);
        lobby._gridHeroObj.AddComponent<UIBtnConHeroView>();
        lobby._gridTowerObj.transform.SetParent(towerBoard.transform, false);
        lobby._gridTowerObj.AddComponent<UIBtnConTowerView>();
        towerBoard._grid = lobby._gridTowerObj.transform;

        // the minion cells take these kinds in order: cell 0 bow, 1 sword, 2 bomb, 3 catapult.
        ePrefabs[] minions = { ePrefabs.MinionHumanBow, ePrefabs.MinionHumanSword, ePrefabs.MinionHumanBomb, ePrefabs.MinionCatapult };
        lobby._minionCellList = Comps<UILobbyMinionCell>(castle.transform, "MinionCell", 4);
        for (int i = 0; i < 4; i++)
            lobby._minionCellList[i]._minionKind = minions[i];

        Transform shadow = lobby._towerEquipShadowObj.transform;
        lobby._towerEquipShadowObj.SetActive(false);
        // one parent per eLobbyButtons value, in the enum's order; index 3 goes under the
        // tower-equip shadow.
        Transform[] at = { l, castle.transform, castle.transform, shadow, l, l, l, l, l, l, l, towerBoard.transform, towerBoard.transform, l, castle.transform, towerBoard.transform };
        lobby._myButtons = new Button[at.Length];
        for (int i = 0; i < at.Length; i++)
        {
            // each button is named after its eLobbyButtons value, so the values must run 0 to 15
            // with no gaps.
            string n = ((UIRootLobby.eLobbyButtons)i).ToString();
            // names starting with "Pick" start hidden, except "PickGate"; all other buttons start
            // active.
            lobby._myButtons[i] = Add<Button>(at[i], n, !n.StartsWith("Pick") || n == "PickGate");
        }
        // Return starts as not interactable, so Click refuses it until game code enables it.
        lobby._myButtons[(int)UIRootLobby.eLobbyButtons.Return].interactable = false;
        lobby.heroFaceImgObjs = Comps<Image>(l, "FaceCut", 5);

        Transform sub = lobby.subPopupObj.transform;
        lobby.subPopupObj.SetActive(false);
        // the detail popups are moved under the sub-popup, which is already hidden, so they start
        // hidden with it.
        lobby.heroDetailPopupObj.transform.SetParent(sub, false);
        lobby.heroDetailPopupObj.AddComponent<UIHeroDetailPopup>();
        lobby.towerDetailPopupObj.transform.SetParent(sub, false);
        lobby.towerDetailPopupObj.AddComponent<UITowerDetailPopup>();

        // these popups are made inactive under the lobby; the first-reward and return popups
        // already exist and are hidden by AddHidden.
        lobby._towerBuildPopupObj = Add<UIPopupTowerBuild>(l, "UIPopupTowerBuild", false);
        lobby._heroGetPopupObj = Add<UIPopupHeroGet>(l, "UIPopupHeroGet", false);
        lobby._adsPopupObj = Add<UIPopupAds>(l, "UIPopupAds", false);
        Add<Button>(lobby._adsPopupObj.transform, "CloseButton").onClick.AddListener(lobby._adsPopupObj.OnClose);
        lobby._notifyPopupObj = Add<UIPopupNotify>(l, "UIPopupNotify", false);
        lobby._notifyPopupObj._notifyIcons = Objs(lobby._notifyPopupObj.transform, "Icon", 2);
        AddHidden<UIPopupFirstReward>(lobby._firstRewardPopupObj);
        UIPopupReturn ret = AddHidden<UIPopupReturn>(lobby._returnPopupObj);
        Add<Button>(ret.transform, "CloseButton").onClick.AddListener(ret.OnClose);
        lobby._towerRemovePopupObj.SetActive(false);
        lobby._shopPopupObj = Add<UIPopupShop>(l, "UIPopupShop", false);
        Add<Button>(lobby._shopPopupObj.transform, "BuyButton").onClick.AddListener(lobby._shopPopupObj.OnClickBuy);
        Add<Button>(lobby._shopPopupObj.transform, "CloseButton").onClick.AddListener(lobby._shopPopupObj.OnClose);
        lobby._purchasedPopupObj = Add<UIPopupPurchased>(l, "UIPopupPurchased", false);
        lobby._purchasedPopupObj._iconObjs = Objs(lobby._purchasedPopupObj.transform, "Icon", 5);
        lobby._purchasedPopupObj._setIcon = Objs(lobby._purchasedPopupObj.transform, "SetIcon", 5);
        Add<Button>(lobby._purchasedPopupObj.transform, "OkButton").onClick.AddListener(lobby._purchasedPopupObj.OnClickBtn);
        lobby._nickEditPopupObj = Add<UIPopupNickEdit>(l, "UIPopupNickEdit", false);
        Add<Button>(lobby._nickEditPopupObj.transform, "CloseButton").onClick.AddListener(lobby._nickEditPopupObj.OnClose);
        lobby._waveTestObj.SetActive(false);
        lobby._testCntInput.transform.SetParent(lobby._waveTestObj.transform, false);
        // the six test buttons are made in this order, and tools[0] to tools[5] are wired by that
        // index.
        Button[] tools = Named(lobby._waveTestObj.transform, "GoldButton", "ResButton", "StoneButton", "KeyButton", "StaminaButton", "DeleteSaveButton");
        tools[0].onClick.AddListener(lobby.btnClickGold);
        tools[1].onClick.AddListener(lobby.btnClickRes);
        tools[2].onClick.AddListener(lobby.btnClickStone);
        tools[3].onClick.AddListener(lobby.btnClickKey);
        tools[4].onClick.AddListener(lobby.btnClickStamina);
        tools[5].onClick.AddListener(lobby.DeleteSaveData);
        lobby._btnIf.AddComponent<Button>().onClick.AddListener(lobby.OnClickIfStart);
        lobby._btnBoss.AddComponent<Button>().onClick.AddListener(lobby.OnClickBoss);
        // the locks lie inside the infinity and boss buttons, so each button is covered while its
        // lock is active.
        Lock(lobby._btnIfLock, lobby._btnIf.transform);
        Lock(lobby._btnChampLock, lobby._btnBoss.transform);
        Add<UIShowVersion>(l, "UIShowVersion");

        UITalents tal = Add<UITalents>(l, "UITalents", false);
        // one cell per talent entry, so the cell list's index matches the talent data's index.
        for (int i = 0; i < DBLoader.talentsDts.Count; i++)
        {
            GameObject cell = Child(tal.transform, "TalentsCell" + i);
            cell.AddComponent<Button>();
            tal._cellList.Add(cell.AddComponent<UITalentsCell>());
            tal._cellList[i]._goLock.SetActive(false);
        }
        Add<Button>(l, "TalentsButton").onClick.AddListener(() => tal.gameObject.SetActive(true));
        Add<Button>(tal.transform, "CloseButton").onClick.AddListener(() => tal.gameObject.SetActive(false));
        Add<Button>(tal._resetPopup.transform, "CloseButton").onClick.AddListener(() => tal._resetPopup.SetActive(false));
        tal._btnReset.transform.SetParent(tal._resetPopup.transform, false);
        tal._resetPopup.SetActive(false);
        // one tap shows the reset popup and then calls SetResetUI, in that order.
        Button resetOpen = Add<Button>(tal.transform, "ResetOpenButton");
        resetOpen.onClick.AddListener(() => tal._resetPopup.SetActive(true));
        resetOpen.onClick.AddListener(tal.SetResetUI);
        Add<Button>(tal.transform, "AddExpButton").onClick.AddListener(tal.AddExp);

        UISkinShopPopup skin = Add<UISkinShopPopup>(c, "UISkinShopPopup", false);
        skin._lobbySpineList = new SkeletonGraphic[5];
        skin._lobbyTxtNameList = new Text[5];
        // only slots 2 to 4 have locks: slot 2 goes to index 0 and slot 4 to index 2.
        skin._lobbyLockList = new GameObject[3];
        for (int i = 0; i < 5; i++)
        {
            int k = i;
            Button slot = Add<Button>(castle.transform, "SkinSlot" + i);
            slot.onClick.AddListener(() => skin.OnClickSkin(k));
            skin._lobbySpineList[i] = Add<SkeletonGraphic>(slot.transform, "Spine");
            skin._lobbyTxtNameList[i] = Add<Text>(slot.transform, "Name");
            // each lock is made a child of its slot and covers that slot's button.
            if (i >= 2)
                skin._lobbyLockList[i - 2] = Lock(Child(slot.transform, "Lock"), slot.transform);
        }
        // the base image moves under slot 0.
        skin._imgLobbyBase.transform.SetParent(skin._lobbySpineList[0].transform.parent, false);
        Add<Button>(skin.transform, "CloseButton").onClick.AddListener(skin.OnClickClose);
        skin._cell.SetActive(false);
        UISkinShopCell skinCell = skin._cell.AddComponent<UISkinShopCell>();
        skinCell._spine = Comps<SkeletonGraphic>(skin._cell.transform, "Spine", 5);
        // both buy and unequip sit inside the equip button, so equip is tappable only while both
        // are inactive; buy is also covered while unequip is active, since they are siblings.
        Lock(skinCell._btnBuy.gameObject, skinCell._btnEq.transform);
        Lock(skinCell._btnUnEq.gameObject, skinCell._btnEq.transform);

        GameObject itemBoard = Child(frame, "ItemBoard");
        UIItemBoard items = itemBoard.AddComponent<UIItemBoard>();
        items._tab = Comps<Toggle>(itemBoard.transform, "Tab", 2);
        items._storageTab = Comps<Toggle>(itemBoard.transform, "StorageTab", 5);
        // the groups turn their first tabs on before any listener below is added, so that first
        // isOn doesn't call OnClickTab or OnClickStorageTab.
        Group(itemBoard.transform, "TabGroup", items._tab);
        Group(itemBoard.transform, "StorageTabGroup", items._storageTab);
        items._uiEquipment = Add<UIEquipment>(itemBoard.transform, "UIEquipment");
        items._rows = Comps<UIItemRow>(itemBoard.transform, "Row", 2);
        foreach (UIItemRow row in items._rows)
            row._slotList = Comps<UIItemCell>(row.transform, "Cell", 5);
        for (int i = 0; i < 5; i++)
        {
            int k = i;
            // only the first two indices have a main tab; all five have a storage tab. Each
            // listener acts only when its toggle turns on.
            if (k < 2)
                items._tab[k].onValueChanged.AddListener(v => { if (v) items.OnClickTab(k); });
            items._storageTab[k].onValueChanged.AddListener(v => { if (v) items.OnClickStorageTab(k); });
        }
        UIStorageSlotAdd slotAdd = AddHidden<UIStorageSlotAdd>(items._goStoragePopup);
        Add<Button>(slotAdd.transform, "ExtensionButton").onClick.AddListener(slotAdd.OnClickExtension);
        UIItemBoxBoard boxes = Add<UIItemBoxBoard>(itemBoard.transform, "UIItemBoxBoard");
        for (int i = 0; i < 3; i++)
        {
            int k = i;
            boxes._boxList.Add(Add<UIItemBox>(boxes.transform, "Box" + i));
            boxes._boxList[i]._btnOpen.onClick.AddListener(() => boxes.OnClickOpen(k));
        }
        // the key popup is looked up through the static at tap time, not when the scene is built.
        Add<Button>(boxes.transform, "KeyButton").onClick.AddListener(() => GameSceneClass._gUIKeyPopup.Init());

        UIRootTown town = Add<UIRootTown>(c, "UIRootTown");
        town._goNoti.SetActive(false);
        // two base popups, each with its own side popup that points back to it.
        town._basePopup = Comps<UITownBasePopup>(town.transform, "UITownBasePopup", 2);
        foreach (UITownBasePopup bp in town._basePopup)
        {
            bp.gameObject.SetActive(false);
            bp._sidePopup = Add<UITownSidePopup>(bp.transform, "UITownSidePopup");
            bp._sidePopup._basePopup = bp;
            bp._sidePopup._goCellClone.SetActive(false);
            bp._sidePopup._goCellClone.AddComponent<UITownCell>();
            bp._sidePopup._tabObj1.AddComponent<Button>();
            bp._sidePopup._tabObj2.AddComponent<Button>();
            Add<Button>(bp.transform, "BuyButton").onClick.AddListener(bp.OnClickBuy);
            Add<Button>(bp.transform, "CloseButton").onClick.AddListener(bp.OnClose);
        }
        town._goBuildList.SetActive(false);
        town._goWorker.SetActive(false);
        Add<Button>(town._goTownLayout.transform, "BuildButton").onClick.AddListener(town.OnClickBuild);
        // a build button is made only for entries of type "bldg" whose Index isn't 0, and each is
        // named after the entry's IndexName.
        foreach (GameDataEditor.GDEBldgData d in DBLoader.bldgDts)
        {
            string n = d.IndexName;
            // n is declared inside the loop, so each button's listener keeps its own building
            // name.
            if (d.Type == "bldg" && d.Index != 0)
                Add<Button>(town._goBuildList.transform, n).onClick.AddListener(() => town.OnShowBldgInfo(n, false));
        }
        // eight slots, each with an inactive Building child, and both arrays are indexed by the
        // slot number stored in _slotNo.
        town._slots = new UITownSlot[8];
        town._buildings = new Building[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject slot = Child(town._goTownLayout.transform, "TownSlot" + i);
            slot.AddComponent<Button>();
            town._slots[i] = slot.AddComponent<UITownSlot>();
            town._slots[i]._slotNo = i;
            town._buildings[i] = Add<Building>(slot.transform, "Building", false);
        }
        UITownTutorial tt = Add<UITownTutorial>(town.transform, "UITownTutorial", false);
        tt._btnList = Objs(tt.transform, "Hand", 5);
        tt._goImgList = Objs(tt.transform, "Img", 5);
        tt._txtSucc1.AddComponent<Text>();
        tt._txtSucc2.AddComponent<Text>();
        foreach (GameObject h in tt._btnList)
        {
            h.AddComponent<Button>().onClick.AddListener(tt.OnClickBtn);
            h.SetActive(false);
        }
        tt._goBuildBtn.AddComponent<Button>().onClick.AddListener(tt.OnClickBuild);
        tt._goBuildBtn.SetActive(false);
        tt._txtSucc1.SetActive(false);
        tt._txtSucc2.SetActive(false);
        tt._goBackGround.AddComponent<Button>().onClick.AddListener(tt.OnClickBackGround);
        town._townTutorial = tt;
        UITownSubUi townSub = Add<UITownSubUi>(c, "UITownSubUi");
        townSub.gameObject.AddComponent<Button>().onClick.AddListener(townSub.changeTown);
        // the town lock lies inside the town sub-UI, which is itself the button, so it covers that
        // button while active.
        Lock(townSub._townLock, townSub.transform);

        // the in-game UI starts inactive; its result lobby button goes back through the Loading
        // scene, like Reload.
        UIRootGame game = Add<UIRootGame>(c, "UIRootGame", false);
        Transform g = game.transform;
        game._resultObj.SetActive(false);
        Add<Button>(game._resultObj.transform, "LobbyButton").onClick.AddListener(() => MGScene.instance.changeSceneWithLoading(eSceneName.Lobby));
        game._uiAutoSkill = Add<UIAutoSkill>(g, "UIAutoSkill");
        game._uiEtcAutoSkill = Add<UIEtcAutoSkillButton>(g, "UIEtcAutoSkillButton");
        UIShowMyWP wp = Add<UIShowMyWP>(g, "UIShowMyWP");
        // ten gauge lines, all inactive.
        wp._gageLine = Trs(wp.transform, "GageLine", 10);
        Add<UIShowWaveTimer>(g, "UIShowWaveTimer");
        Add<UIShowStageNumber>(g, "UIShowStageNumber");
        Add<UIShowRemainMonster>(g, "UIShowRemainMonster");
        Add<UIShowMonsterLevel>(g, "UIShowMonsterLevel");

        UIRootTopBar top = Add<UIRootTopBar>(c, "UIRootTopBar");
        Transform tb = top.transform;
        top._profilePopupObj = Add<UIPopupMyProfile>(tb, "UIPopupMyProfile", false);
        Add<Button>(tb, "ProfileButton").onClick.AddListener(() => top._profilePopupObj.gameObject.SetActive(true));
        Add<Button>(top._profilePopupObj.transform, "CloseButton").onClick.AddListener(top._profilePopupObj.OnClose);
        // the top bar's nickname popup is the same object as the lobby's, not a second copy.
        top._changeNickPopupObj = lobby._nickEditPopupObj.gameObject;
        top._buffBarObj = Add<UIBuffBar>(tb, "UIBuffBar");
        top._moreBtnObj.SetActive(false);
        // four shop tabs under the shop board, with no toggle group.
        top._shopTabs = Comps<Toggle>(shop.transform, "ShopTab", 4);
        UIShowPause pause = AddHidden<UIShowPause>(top._pausePopupObj);
        Add<Button>(tb, "PauseButton").onClick.AddListener(top.setGameStatus);
        pause._myButtons = Named(pause.transform, "ResumeButton", "RestartButton", "MainMenuButton");
        UIShowOption opt = Add<UIShowOption>(tb, "UIShowOption", false);
        Add<Button>(tb, "OptionButton").onClick.AddListener(() => opt.gameObject.SetActive(true));
        opt._myButtons = Named(opt.transform, "BgmButton", "EffButton", "RateusButton", "NoticeButton", "CafeButton", "QuestionButton", "ButtonClose");
        UIPopupQuit quit = Add<UIPopupQuit>(tb, "UIPopupQuit", false);
        top._quitPopupObj = quit.gameObject;
        quit._myButtons = Named(quit.transform, "YesButton", "NoButton");
        UIPopupNetConnect net = Add<UIPopupNetConnect>(tb, "UIPopupNetConnect", false);
        net._myButtons = Named(net.transform, "ReConnectButton", "CloseButton");
        UIPopupRateUs rate = Add<UIPopupRateUs>(tb, "UIPopupRateUs", false);
        rate._starIconBtns = Objs(rate.transform, "StarBtn", 5);
        foreach (GameObject s in rate._starIconBtns)
            s.AddComponent<Button>();
        rate.starImgs = Comps<Image>(rate.transform, "StarImg", 5);
        UIPopupRank rank = Add<UIPopupRank>(tb, "UIPopupRank", false);
        rank._cellClone = Add<UIRankCell>(rank.transform, "RankCell", false);
        rank._btnGetMyRank.onClick.AddListener(() => rank.OnClickGetMyRank(true));
        rank._btnGetWorldRank.onClick.AddListener(() => rank.OnClickGetWorldRank(true));
        Add<Button>(tb, "RankButton").onClick.AddListener(() => rank.OnClickGetMyRank(true));
        Add<Button>(rank.transform, "CloseButton").onClick.AddListener(() => rank.gameObject.SetActive(false));
        Add<UIPopupSetting>(tb, "UIPopupSetting", false)._closeBtnObj.AddComponent<Button>();
        Add<UIPopupDevNotiPopup>(tb, "UIPopupDevNotiPopup", false)._closeBtnObj.AddComponent<Button>();
        UIServerNotiPopup noti = Add<UIServerNotiPopup>(tb, "UIServerNotiPopup");
        Add<Button>(noti.transform, "CloseButton").onClick.AddListener(noti.OnClickClose);
        Add<UIPostPopup>(tb, "UIPostPopup");
        UIBuildTower build = Add<UIBuildTower>(tb, "UIBuildTower");
        Add<UIShowTowerCost>(build.transform, "UIShowTowerCost");
        Add<Button>(build.transform, "CloseButton").onClick.AddListener(() => build.gameObject.SetActive(false));
        Add<UICurrency>(c, "UICurrency");

        // the skin popup was made inactive; here it is moved to the last sibling, activated, and
        // added to hide so that SceneWiring deactivates it like the others.
        skin.transform.SetAsLastSibling();
        skin.gameObject.SetActive(true);
        hide.Add(skin.gameObject);

        // SceneWiring is made last, after every object in hide, the tabs, the town map and the
        // boards exist.
        SceneWiring w = new GameObject("SceneWiring").AddComponent<SceneWiring>();
        w._hide = hide.ToArray();
        w._tabs = tabs;
        w._townMap = town._goTownLayout;
        // same order as tabs: castle, hero, tower, shop, item.
        w._boards = new GameObject[] { castle.gameObject, heroBoard.gameObject, towerBoard.gameObject, shop.gameObject, itemBoard };
    }

    /// <summary>
    /// with a null parent the object stays at the scene root. The parent is set before active, so a
    /// child made inactive is never shown under its parent.
    /// </summary>
    static GameObject Child(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// the component is added after Child has set the active state, so a child made inactive gets
    /// it while already inactive.
    /// </summary>
    static T Add<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Child(parent, name, active).AddComponent<T>();
    }

    // a lock image lying over all that `over` holds
    static GameObject Lock(GameObject lockObj, Transform over)
    {
        // the lock becomes a child of over, so Covered finds it for over and for everything under
        // over except the lock's own subtree.
        lockObj.transform.SetParent(over, false);
        lockObj.AddComponent<LockCover>();
        return lockObj;
    }

    // tabs of one toggle group, the first on
    static void Group(Transform parent, string name, Toggle[] toggles)
    {
        // the group needs at least one toggle, since the first one is turned on.
        ToggleGroup g = Add<ToggleGroup>(parent, name);
        foreach (Toggle t in toggles)
            t.group = g;
        toggles[0].isOn = true;
    }

    /// <summary>
    /// the object is deactivated before the component is added, so the new component's Awake
    /// doesn't run yet.
    /// </summary>
    static T AddHidden<T>(GameObject go) where T : Component
    {
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// follows path one name at a time from root, finding each child or making it. "Frame/Hero" on
    /// an empty prefab creates Frame and then Hero under it; a second call finds both.
    /// </summary>
    static GameObject Path(GameObject root, string path)
    {
        Transform t = root.transform;
        foreach (string n in path.Split('/'))
            t = t.Find(n) ?? Child(t, n).transform;
        return t.gameObject;
    }

    /// <summary>
    /// children are named with their index, so Objs(t, "Img", 3) makes Img0, Img1 and Img2, all
    /// active.
    /// </summary>
    static GameObject[] Objs(Transform parent, string name, int n)
    {
        GameObject[] a = new GameObject[n];
        for (int i = 0; i < n; i++)
            a[i] = Child(parent, name + i);
        return a;
    }

    static T[] Comps<T>(Transform parent, string name, int n) where T : Component
    {
        T[] a = new T[n];
        for (int i = 0; i < n; i++)
            a[i] = Add<T>(parent, name + i);
        return a;
    }

    /// <summary>
    /// like Objs, but every child starts inactive.
    /// </summary>
    static Transform[] Trs(Transform parent, string name, int n)
    {
        Transform[] a = new Transform[n];
        for (int i = 0; i < n; i++)
            a[i] = Child(parent, name + i, false).transform;
        return a;
    }

    /// <summary>
    /// one button per name, in the given order, so callers can pick buttons by position.
    /// </summary>
    static Button[] Named(Transform parent, params string[] names)
    {
        Button[] a = new Button[names.Length];
        for (int i = 0; i < names.Length; i++)
            a[i] = Add<Button>(parent, names[i]);
        return a;
    }
}
