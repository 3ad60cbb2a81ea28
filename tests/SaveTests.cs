/*
 * Checks that lobby progress survives a reopen, whether the player leaves through the Quit popup,
 * the app is sent to the background, or a battle is won. Play makes the changes, and CheckReopened
 * reopens with GameHost.Reopen and compares the item, gold and gate level. QuitYes is shared with
 * TownTests.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests
{
    // identify and enhance an item, then upgrade the gate (its gold is paid without a save)
    static void Play()
    {
        GameHost.Start();
        UserData._myRealEnhanceStone = 1000;
        UIItemInfoPopup p = ItemsTests.Show(10001, 3, true);
        GameHost.Click(p.transform.Find("IdentifyButton").GetComponent<Button>());
        GameHost.RunSeconds(2f);
        // Enhance is clicked with a 1.1 s wait each time until the count leaves 0, so the reopened
        // item is expected at exactly 1.
        while (p._item._upgradeCnt == 0)
        {
            GameHost.Click(p._enhanceBtn.GetComponent<Button>());
            GameHost.RunSeconds(1.1f);
        }
        // The base tab is tapped first so that the UpgradeGate button is reached.
        GameHost.Tap(GameSceneClass._gLobbyUiRoot.tglBase);
        GameHost.Click(GameSceneClass._gLobbyUiRoot._myButtons[(int)UIRootLobby.eLobbyButtons.UpgradeGate]);
    }

    static void CheckReopened()
    {
        GameHost.Reopen();
        Item it = UserItemData._myItemList.Find(i => i._iNo == 10001);
        Assert.False(it._unknown);
        Assert.Equal(4, it._optionList.Count);
        Assert.Equal(1, it._upgradeCnt);
        // The gold "800" and gate level "2" reflect the gate upgrade made at the end of Play.
        Assert.Equal("800", GameSceneClass._gUiCurrency._goldText.text);
        Assert.Equal("2", GameSceneClass._gLobbyUiRoot._gateLevelText.text);
    }

    // the player leaves through the Quit popup's Yes
    internal static void QuitYes()
    {
        GameHost.BackKey();
        GameHost.Click(GameSceneClass._gTopBarUiRoot.transform.Find("UIPopupQuit/YesButton").GetComponent<Button>());
    }

    [Fact]
    public void QuitSavesItemGoldAndGateForTheNextOpening()
    {
        Play();
        QuitYes();
        CheckReopened();
    }

    [Fact]
    public void GoingToTheBackgroundSavesItemGoldAndGate()
    {
        Play();
        // Only a pause event is sent, with no quit, before reopening.
        EngineLoop.ApplicationPause(true);
        CheckReopened();
    }

    [Fact]
    public void ReopenedAfterAWonBattleTheGameComesUpOnTheLobbyWithTheClearedStage()
    {
        GameHost.Start();
        BattleTests.StartStage(1);
        GameSceneClass._gMGGame._gStageManager.defeatMessage(eTeam.Team2);
        GameHost.RunSeconds(1f);
        UIRootTopBar top = GameSceneClass._gTopBarUiRoot;
        GameHost.Click(top.transform.Find("PauseButton").GetComponent<Button>());
        GameHost.Click(top._pausePopupObj.GetComponent<UIShowPause>()._myButtons[2]);
        GameHost.RunSeconds(2f);
        // The clear flag is reset in memory after returning to the lobby through _myButtons[2].
        // Reopen must therefore read true from saved data.
        UserStageData._stageDataList[0]._clear = false;

        GameHost.Reopen();
        Assert.True(GameSceneClass._gLobbyUiRoot.gameObject.activeInHierarchy);
        Assert.False(GameSceneClass._gUIMap != null && GameSceneClass._gUIMap.gameObject.activeInHierarchy);
        Assert.True(UserStageData._stageDataList[0]._clear);
    }
}
