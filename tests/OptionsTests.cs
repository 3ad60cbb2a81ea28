/*
 * Drives the top bar's options, quit, network, return, rate, rank, nickname and small popups
 * through GameHost clicks, then checks the results in audio, PlayerPrefs, opened URLs, time scale
 * and player data. Each test begins with GameHost.Start. The static helpers find popups and
 * buttons by child path under the top-bar root, so every path string must match the scene
 * hierarchy. WinInfinityWave is shared setup that leaves one won infinity wave behind for the
 * battle, return and rank tests.
 */
using DarkTonic.MasterAudio;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests
{
    /// <summary>
    /// Read on every access rather than cached, so after GameHost.Start or Reload it resolves the
    /// current top-bar root.
    /// </summary>
    static Transform Top
    {
        get { return GameSceneClass._gTopBarUiRoot.transform; }
    }

    /// <summary>
    /// Looks up the child named after the type's simple name, for example "UIShowOption", under the
    /// top-bar root. If no such child exists, Transform.Find returns null and the GetComponent call
    /// throws.
    /// </summary>
    static T Popup<T>() where T : Component
    {
        return Top.Find(typeof(T).Name).GetComponent<T>();
    }

    /// <summary>
    /// The path is relative to the top-bar root and may be nested, as in "UIShowOption/BgmButton".
    /// </summary>
    static void Click(string path)
    {
        GameHost.Click(Top.Find(path).GetComponent<Button>());
    }

    static void WinInfinityWave()
    {
        // The stage at list index 21 is marked cleared and the game reloaded, so the lobby is
        // rebuilt from that data before the infinity button is clicked.
        UserStageData._stageDataList[21]._clear = true;
        GameHost.Reload();
        GameHost.Click(GameSceneClass._gLobbyUiRoot._btnIf.GetComponent<Button>());
        GameHost.Click(GameSceneClass._gUIInfinityPopup._btnStart);
        // Two frames let the battle start before defeatMessage is called for Team2. The following
        // five seconds let the result play out; afterwards the tests expect _ifIdx to be 2.
        GameHost.RunFrames(2);
        GameSceneClass._gMGGame._gStageManager.defeatMessage(eTeam.Team2);
        GameHost.RunSeconds(5f);
    }

    [Fact]
    public void OptionsSwitchSoundSaveItOpenLinksAndClose()
    {
        GameHost.Start();
        UIShowOption opt = Popup<UIShowOption>();
        Click("OptionButton");
        // The version label is "ver. " followed by GameVer from the first row of gameVersionDts.
        Assert.Equal("ver. " + DBLoader.gameVersionDts[0].GameVer, opt._GameVersionText.text);
        Assert.Equal("BGM_Lobby", MasterAudio.currentPlaylist);
        // Turning BGM off empties currentPlaylist, shows _bgmImg and stores 0 under BgmOn. The
        // second click restores "BGM_Lobby" and stores 1.
        Click("UIShowOption/BgmButton");
        Assert.Equal(string.Empty, MasterAudio.currentPlaylist);
        Assert.True(opt._bgmImg.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("BgmOn"));
        Click("UIShowOption/BgmButton");
        Assert.Equal("BGM_Lobby", MasterAudio.currentPlaylist);
        Assert.Equal(1, PlayerPrefs.GetInt("BgmOn"));
        Click("UIShowOption/EffButton");
        Assert.True(opt.effImg.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("EffOn"));
        Click("UIShowOption/EffButton");
        // Turning effects back on plays the summon effect, so it must be the last entry of
        // MasterAudio.played.
        Assert.Equal("effect_etc_summon", MasterAudio.played[MasterAudio.played.Count - 1]);
        Assert.Equal(1, PlayerPrefs.GetInt("EffOn"));
        Click("UIShowOption/NoticeButton");
        Assert.True(GameSceneClass._gUIServerNotiPopup.gameObject.activeSelf);
        Assert.Equal("Welcome! News and events will be posted here.", GameSceneClass._gUIServerNotiPopup._txtNoti.text);
        Click("UIServerNotiPopup/CloseButton");
        Assert.False(GameSceneClass._gUIServerNotiPopup.gameObject.activeSelf);
        // Each link button hides the options popup, so OptionButton reopens it before the next
        // link. URLs are recorded in click order: index 0 comes from RateusButton and index 2 from
        // QuestionButton.
        string[] links = { "RateusButton", "CafeButton", "QuestionButton" };
        foreach (string b in links)
        {
            Click("UIShowOption/" + b);
            Assert.False(opt.gameObject.activeSelf);
            Click("OptionButton");
        }
        Assert.Equal(3, Application.openedUrls.Count);
        Assert.Contains("play.google.com", Application.openedUrls[0]);
        Assert.StartsWith("mailto:", Application.openedUrls[2]);
        Click("UIShowOption/ButtonClose");
        Assert.False(opt.gameObject.activeSelf);
    }

    [Fact]
    public void InBattleBgmOnPlaysBattleMusicAndTheBackKeyStopsTimeTillQuitNo()
    {
        GameHost.Start();
        // BGM is set off before the battle, so the in-battle click turns music on and must pick
        // the battle playlist rather than the lobby one.
        Environments._bgmOn = 0;
        WinInfinityWave();
        Click("OptionButton");
        Click("UIShowOption/BgmButton");
        Assert.Equal("BGM_Battle", MasterAudio.currentPlaylist);
        // The back key pauses by setting timeScale to 0 and opens the quit popup. No restores 1
        // and leaves the status at Playing.
        GameHost.BackKey();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Popup<UIPopupQuit>().gameObject.activeSelf);
        Click("UIPopupQuit/NoButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(eGameStatus.Playing, Global._gameStat);
        Assert.False(Popup<UIPopupQuit>().gameObject.activeSelf);
    }

    [Fact]
    public void BackKeyOpensQuitWhoseNoClosesAndYesSavesTheLeavingTimeAndQuits()
    {
        GameHost.Start();
        GameHost.BackKey();
        Click("UIPopupQuit/NoButton");
        Assert.False(Popup<UIPopupQuit>().gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        GameHost.BackKey();
        // Time is read before Yes. The saved _outTime may equal now or now + 1 because the clock
        // can tick between the two.
        int now = Util.GetUnixTime();
        Click("UIPopupQuit/YesButton");
        Assert.True(Application.quitRequested);
        Assert.InRange(PlayerPrefs.GetInt("_outTime"), now, now + 1);
    }

    [Fact]
    public void NetworkErrorShowsItsCodeAndOnlyCloseHidesIt()
    {
        GameHost.Start();
        UIPopupNetConnect net = Popup<UIPopupNetConnect>();
        // The code is appended to "Error Code : ". ReConnectButton leaves the popup open; only
        // CloseButton hides it.
        net.ShowPopup(7);
        Assert.Equal("Error Code : 7", net.errorCodeText.text);
        Click("UIPopupNetConnect/ReConnectButton");
        Assert.True(net.gameObject.activeSelf);
        Click("UIPopupNetConnect/CloseButton");
        Assert.False(net.gameObject.activeSelf);
    }

    [Fact]
    public void ReturnPaysTheInfinityStonesAndResetsTheWave()
    {
        GameHost.Start();
        WinInfinityWave();
        Assert.Equal(2, UserStageData._ifIdx);
        // The wave index is set to the configured ReturnWave before the player leaves through the
        // pause menu's MainMenuButton. Three seconds allow the lobby to load.
        UserData._myWaveData.idx = DBLoader.extraValDts[0].ReturnWave;
        Click("PauseButton");
        Click("_pausePopupObj/MainMenuButton");
        GameHost.RunSeconds(3f);
        UIRootLobby lobby = GameSceneClass._gLobbyUiRoot;
        GameHost.Click(lobby._btnIf.GetComponent<Button>());
        Assert.True(GameSceneClass._gUIInfinityPopup.gameObject.activeSelf);
        GameHost.Click(lobby._myButtons[(int)UIRootLobby.eLobbyButtons.Return]);
        UIPopupReturn ret = lobby._returnPopupObj.GetComponent<UIPopupReturn>();
        // The reward is wave 2 times IfStoneReward; for example, an IfStoneReward of 50 gives the
        // text "100" and raises the stone balance by 100.
        float reward = 2 * DBLoader.etcStageDts[0].IfStoneReward * 1f;
        Assert.Equal("2", ret._waveText.text);
        Assert.Equal(reward.ToString(), ret._returnRewardText.text);
        double stone = UserData._myRealEnhanceStone;
        GameHost.Click(ret._returnBtn);
        Assert.Equal(stone + reward, UserData._myRealEnhanceStone);
        // Returning resets the infinity wave index to 1 and closes both the return popup and the
        // infinity popup.
        Assert.Equal(1, UserStageData._ifIdx);
        Assert.False(ret.gameObject.activeSelf);
        Assert.False(GameSceneClass._gUIInfinityPopup.gameObject.activeSelf);
    }

    [Fact]
    public void RateUsColoursTheStarsAndSendsLowMarksByMail()
    {
        GameHost.Start();
        UIPopupRateUs rate = Popup<UIPopupRateUs>();
        rate.gameObject.SetActive(true);
        // Before any choice, star 4 is light yellow. Choosing index 1 colours up to it and leaves
        // index 2 white.
        Assert.Equal(Environments._colorLightYellow, rate.starImgs[4].color);
        GameHost.Click(rate._starIconBtns[1].GetComponent<Button>());
        Assert.Equal(Environments._colorLightYellow, rate.starImgs[1].color);
        Assert.Equal(Color.white, rate.starImgs[2].color);
        // A low mark (star index 1) opens a mailto URL. A later choice of star index 3 opens the
        // store page as the second URL.
        GameHost.Click(rate._rateUsOkBtn);
        Assert.False(rate.gameObject.activeSelf);
        Assert.StartsWith("mailto:", Application.openedUrls[0]);
        rate.gameObject.SetActive(true);
        GameHost.Click(rate._starIconBtns[3].GetComponent<Button>());
        GameHost.Click(rate._rateUsOkBtn);
        Assert.Contains("play.google.com", Application.openedUrls[1]);
    }

    [Fact]
    public void RankListsMyNeighboursFromMyRankAndTheWorldTop()
    {
        GameHost.Start();
        // Seeds eight rivals u0..u7 with waves 10..17 and one "Low" player at wave 1. Before the
        // player has won a wave, the list stays empty and the loading bar is hidden.
        for (int i = 0; i < 8; i++)
            GameServerStandIn.SetWave("u" + i, "P" + i, 10 + i, 1);
        GameServerStandIn.SetWave("low", "Low", 1, 0);
        UIPopupRank rank = Popup<UIPopupRank>();
        Transform content = rank._scrollRt.content;
        Click("RankButton");
        Assert.Equal(0, content.childCount);
        Assert.False(rank._loadingBarImg.gameObject.activeSelf);
        Click("UIPopupRank/CloseButton");
        WinInfinityWave();
        Click("RankButton");
        content = Popup<UIPopupRank>()._scrollRt.content;
        // After winning wave 2, P7..P0 hold ranks 1..8, the player rank 9 and Low rank 10. The
        // neighbour list spans ranks 4..10, which is seven rows, with P4 first and the player's
        // highlighted row at index 5.
        Assert.Equal(7, content.childCount);
        UIRankCell first = content.GetChild(0).GetComponent<UIRankCell>();
        UIRankCell mine = content.GetChild(5).GetComponent<UIRankCell>();
        Assert.Equal("4", first._txtRank.text);
        Assert.Equal("P4", first._txtNickname.text);
        Assert.Equal("9", mine._txtRank.text);
        Assert.Equal("WAVE 2", mine._txtWave.text);
        Assert.NotEqual(Color.white, mine._imgBg.color);
        Assert.Equal(Color.white, first._imgBg.color);
        GameHost.RunSeconds(0.6f);
        // After 0.6 s the content's y must equal 5 × 52.1 = 260.5, compared to one decimal place.
        Assert.Equal(5 * 52.1f, content.localPosition.y, 1);
        // One frame after the world-rank button, the list holds all ten seeded entries led by rank
        // 1 at wave 17. Closing clears the rows one frame later.
        Click("UIPopupRank/_btnGetWorldRank");
        GameHost.RunFrames(1);
        Assert.Equal(10, content.childCount);
        Assert.Equal("1", content.GetChild(0).GetComponent<UIRankCell>()._txtRank.text);
        Assert.Equal("WAVE 17", content.GetChild(0).GetComponent<UIRankCell>()._txtWave.text);
        Click("UIPopupRank/CloseButton");
        GameHost.RunFrames(1);
        Assert.Equal(0, content.childCount);
    }

    [Fact]
    public void NicknameIsRefusedWhenEmptyOrTakenAndAFreeOneIsSavedAndShown()
    {
        GameHost.Start();
        // The name "Taken" is claimed by another user before the player tries it.
        GameServerStandIn.ClaimNickname("other", "Taken");
        UIPopupMyProfile profile = GameSceneClass._gTopBarUiRoot._profilePopupObj;
        Click("ProfileButton");
        GameHost.Click(profile._changeNickBtn);
        UIPopupNickEdit nick = GameSceneClass._gLobbyUiRoot._nickEditPopupObj;
        Assert.True(nick.gameObject.activeSelf);
        // Confirming with empty input keeps the input shown and never shows the loading object.
        GameHost.Click(nick._btnConfirm);
        Assert.True(nick._ifNick.gameObject.activeSelf);
        Assert.False(nick._loadingObj.activeSelf);
        // A taken name shows the warning, keeps the popup open and leaves the nickname empty.
        nick._ifNick.text = "Taken";
        GameHost.Click(nick._btnConfirm);
        Assert.True(nick._warningTextObj.activeSelf);
        Assert.True(nick.gameObject.activeSelf);
        Assert.Equal(string.Empty, UserData._nickName);
        // A free name closes the popup, is saved under "_nickName" and appears in the profile and
        // the currency bar. It is still shown after the profile is reopened.
        nick._ifNick.text = "Hero";
        GameHost.Click(nick._btnConfirm);
        Assert.False(nick.gameObject.activeSelf);
        Assert.Equal("Hero", PlayerPrefs.GetString("_nickName"));
        Assert.Equal("Hero", profile._nicknameText.text);
        Assert.Equal("Hero", GameSceneClass._gUiCurrency._nickNameText.text);
        profile.gameObject.SetActive(false);
        Click("ProfileButton");
        Assert.Equal("Hero", profile._nicknameText.text);
    }

    [Fact]
    public void SmallPopupsCloseAndEffectsRunTheirTweens()
    {
        GameHost.Start();
        foreach (string p in new string[] { "UIPopupSetting", "UIPopupDevNotiPopup" })
        {
            Top.Find(p).gameObject.SetActive(true);
            // The played list is cleared first, so the click sound must be entry 0.
            MasterAudio.played.Clear();
            Click(p + "/_closeBtnObj");
            Assert.False(Top.Find(p).gameObject.activeSelf);
            Assert.Equal("fx_click_02", MasterAudio.played[0]);
        }

        GameSceneClass._gUiRoot.ShowSimpleAlert("Hi");
        Transform root = GameSceneClass._gUiRoot.transform;
        // ShowSimpleAlert adds the alert as the last child of the UI root, so it is read straight
        // after the call.
        GameObject alert = root.GetChild(root.childCount - 1).gameObject;
        GameHost.RunSeconds(1f);
        // At 1 s the alert is mid-animation: its y lies in 121..199 and its alpha in 0.01..0.99.
        // By 1.5 s it is destroyed, which Unity's overloaded == reports as null.
        Assert.InRange(alert.transform.localPosition.y, 121f, 199f);
        Assert.InRange(alert.GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
        GameHost.RunSeconds(0.5f);
        Assert.True(alert == null);

        // UIScaleTween on a bare object peaks near 1.1–1.15 at 0.25 s, is back near 1 at 0.5 s and
        // peaks again at 0.75 s. Deactivating and reactivating resets the scale to exactly 1 and
        // restarts the cycle.
        GameObject pulse = new GameObject("Pulse");
        pulse.AddComponent<UIScaleTween>();
        GameHost.RunSeconds(0.25f);
        Assert.InRange(pulse.transform.localScale.x, 1.1f, 1.15f);
        GameHost.RunSeconds(0.25f);
        Assert.InRange(pulse.transform.localScale.x, 1f, 1.05f);
        GameHost.RunSeconds(0.25f);
        Assert.InRange(pulse.transform.localScale.x, 1.1f, 1.15f);
        pulse.SetActive(false);
        pulse.SetActive(true);
        Assert.Equal(1f, pulse.transform.localScale.x);
        GameHost.RunSeconds(0.25f);
        Assert.InRange(pulse.transform.localScale.x, 1.1f, 1.15f);
    }
}
