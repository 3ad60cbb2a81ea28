/*
 * A static registry of scene singletons and UI roots, so that any code can reach them without
 * searching the scene. Components fill their own slot in Awake, as MGGame, MGBg, MGChampAi and
 * NetworkManager do. Each assignment overwrites the slot, so a slot holds the latest instance. A
 * slot read before its owner has awakened is null.
 */
using UnityEngine;
using UIRootGames;

public static class GameSceneClass
{
    public static UIRootLobby _gLobbyUiRoot;
    public static UIRootTown _gTownUiRoot;
    public static UITownSubUi _gTownSubUi;
    public static UIRootTopBar _gTopBarUiRoot;
    public static UICurrency _gUiCurrency;
    public static UIRoot _gUiRoot;
    public static UIRootGame _gGameUiRoot;
    public static UILevelUp _gLevelUpBtn;
    public static UIInfinityPopup _gUIInfinityPopup;
    public static UIBossPopup _gUIBossPopup;
    public static UIMap _gUIMap;
    public static UIMapTutorial _gUIMapTutorial;
    public static UIItemBoard _gUIItemBoard;
    public static UIItemBoxBoard _gUIItemBoxBoard;
    public static UIItemInfoPopup _gUIItemInfoPopup;
    public static UIItemRemovePopup _gUIItemRemovePopup;
    public static UIItemTutorial _gUIItemTutorial;
    public static UIKeyPopup _gUIKeyPopup;
    public static UIServerNotiPopup _gUIServerNotiPopup;
    public static UIPostPopup _gUIPostPopup;
    public static UIBuildTower _gUIBuildTower;
    public static MGGame _gMGGame;
    public static MGChampAi _gMGChampAi;
    public static MGBg _mgBg;
    public static NetworkManager _gNetworkManager;
    public static Transform _gMainCamTs;
    public static Camera _mainCam;
    public static Vector2 _screenSize;
}
