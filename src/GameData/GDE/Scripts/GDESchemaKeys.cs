/*
 * Gathers the editor's schema names as static strings, each equal to its own field name, for code
 * that refers to a schema by name. The Reward and Shop values are the same strings that
 * GDERewardData.SaveToDict and GDEShopData.SaveToDict write as "_gdeSchema".
 */
namespace GameDataEditor
{
	/// <summary>
	/// Defines a list of strings for the schema names defined in the GDE.
	/// </summary>
	public class GDESchemaKeys
	{
		/// <summary>
		/// These fields are static but neither readonly nor const, so any code can reassign them at
		/// runtime, and every later reader sees the new name.
		/// </summary>
		public static string GameVersion = "GameVersion";
		public static string ExtraValue = "ExtraValue";
		public static string CharacterBasic = "CharacterBasic";
		public static string CharacterGrowth = "CharacterGrowth";
		public static string ChampWave = "ChampWave";
		public static string AutoWave = "AutoWave";
		public static string WavePattern = "WavePattern";
		public static string Layer = "Layer";
		public static string BonusWP = "BonusWP";
		public static string Upgrade = "Upgrade";
		public static string Reward = "Reward";
		public static string TowerGatcha = "TowerGatcha";
		public static string Shop = "Shop";
		public static string Bldg = "Bldg";
		public static string Skill = "Skill";
		public static string Talents = "Talents";
		public static string TalentsExp = "TalentsExp";
		public static string StringTable = "StringTable";
		public static string Item = "Item";
		public static string Gem = "Gem";
		public static string Equipment = "Equipment";
		public static string Abilties = "Abilties";
		public static string Prefix = "Prefix";
		public static string Suffix = "Suffix";
		public static string Options = "Options";
		public static string ItemBox = "ItemBox";
		public static string Stage = "Stage";
		public static string EtcStage = "EtcStage";
		public static string InfinityReward = "InfinityReward";
		public static string MonDropRate = "MonDropRate";
		public static string EtcValues = "EtcValues";
		public static string SkinShop = "SkinShop";
		public static string NeedStone = "NeedStone";
	}
}
