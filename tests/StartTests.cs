/*
 * Checks the state a fresh player reaches after GameHost.Start: the lobby scene, gate level "1",
 * gate HP formatted by GetNumberByKMBT, and six hero buttons with the first unlocked and the
 * second locked.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void GameStartsFromMGSceneToTheLobbyOfANewPlayer()
    {
        GameHost.Start();
        UIRootLobby lobby = GameSceneClass._gLobbyUiRoot;
        Assert.Equal(eSceneName.Lobby, MGScene.instance._curScene);
        Assert.Equal("1", lobby._gateLevelText.text);
        Assert.Equal(Util.GetNumberByKMBT(GamePlayData._castleMaxHp), lobby._gateHpText.text);
        Assert.True(GamePlayData._castleMaxHp > 0);
        Assert.Equal(6, lobby._heroBtnList.Count);
        Assert.False(lobby._heroBtnList[0].lockObj.activeSelf);
        Assert.True(lobby._heroBtnList[1].lockObj.activeSelf);
    }
}
