/// <summary>
/// Enumerations and one string constant shared across the game code. The ePrefabs values fall into
/// numeric bands that UserData.LoadData relies on. Kinds strictly between heroStart and heroMax get
/// hero data, and kinds strictly between Castle and towerMax get tower data. The band markers
/// themselves therefore never get entries.
/// </summary>
public enum ePrefabs
{
    None = 0,
    MainCamera = 10,
    HeroBtnBattle = 11,
    NewHeroUx = 12,
    NewTowerUx = 13,
    UIMap = 14,
    UIMapTutorial = 15,
    UITowerTutorial = 16,
    UIItemTutorial = 17,
    UIInfinityPopup = 18,
    UIBossPopup = 19,
    BaseBlank = 1000,
    BaseDeco = 1001,
    MinionHumanBow = 1100,
    MinionHumanSword = 1101,
    MinionHumanBomb = 1102,
    MinionCatapult = 1103,
    Castle = 1300,
    Tower_1 = 1301,
    Tower_2 = 1302,
    Tower_3 = 1303,
    /// <summary>
    /// Upper bound for tower kinds. A new tower kind needs a value above Castle (1300) and below
    /// this one, as Tower_3 = 1303 has, to get a TowerData entry on load.
    /// </summary>
    towerMax = 1499,
    /// <summary>
    /// Lower bound for hero kinds. Heroes must lie from 1501 to 2998 to get a HeroData entry on
    /// load.
    /// </summary>
    heroStart = 1500,
    Paladin = 1501,
    Hunter = 1502,
    Warrior = 1503,
    Monk = 1504,
    Archer = 1505,
    FrostMage = 1506,
    Priest = 1507,
    heroMax = 2999
}

public enum eTeam
{
    Team1 = 0,
    Team2 = 1,
    None = 2
}

public enum eRating
{
    Rating0 = 0,
    Rating1 = 1,
    Rating2 = 2,
    Rating3 = 3,
    Rating4 = 4,
    Unique = 5
}

public enum eEquipment
{
    None = 0,
    Res = 1,
    Weapon = 2,
    Armory = 3,
    Accessories = 4,
    Gem = 5
}

public enum eTutorialKind
{
    BowmanLvup = 0,
    HeroLvup = 1
}

public enum eRankType
{
    My = 0,
    World = 1
}

public enum eMapTutorial
{
    First = 0,
    BowMan = 1
}

public enum eLoadingStatus
{
    None = 0,
    Unload = 1,
    GotoScene = 2,
    Done = 3
}

public enum eDifficulty
{
    Normal = 0
}

public enum eGameStatus
{
    Lodding = 0,
    Playing = 1,
    Tutorial = 2
}

public enum eNowGameMode
{
    GateLobby = 0,
    BattleGround = 1
}

public enum eSceneName
{
    Lobby = 0,
    Game = 1
}

public enum eCharacterStatus
{
    Idle = 0
}

public enum eTowerSlot
{
    Top1 = 0,
    Bottom1 = 1,
    Top2 = 2,
    Bottom2 = 3,
    Top3 = 4,
    Bottom3 = 5
}

public enum eUIAct
{
    ScaleIn = 0
}

public static class eBldgID
{
    public const string bldg_lab_05 = "bldg_lab_05";
}
