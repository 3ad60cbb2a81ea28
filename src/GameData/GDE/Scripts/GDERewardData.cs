/*
 * Holds one Reward record in memory and keeps it in step with GDEDataManager under the record's
 * _key. The scalar properties write through to the manager whenever a new value differs from the
 * old one. The two int lists are public fields and reach the manager only through Set_FirstRewards
 * and Set_GetBossStone. LoadFromDict fills the fields from a schema dictionary, then
 * LoadFromSavedData overrides them with what is saved for the key, and SaveToDict turns the
 * current values back into a dictionary tagged with the Reward schema. The Reset_ methods restore
 * manager defaults and re-read the affected fields, and ShallowClone copies everything under a
 * fresh GUID key.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
                
namespace GameDataEditor
{
	public class GDERewardData : IGDEData
	{
		/// <summary>
		/// RegisterItem is called with the schema name and key before any field is set, so every
		/// later setter write, including those a clone makes, targets an item that has already been
		/// registered.
		/// </summary>
		public GDERewardData( string key ) : base( key ) { GDEDataManager.RegisterItem(this.SchemaName<GDERewardData>(), key); }
					
		#region Schema Property Keys
		// holds property names as defined in GDE
		private static string GoldFirstKey = "GoldFirst";
		/// <summary>
		/// These strings are the lookup names for every Get, Set, TryGet and ResetToDefault call
		/// below. They must match the stored property names character for character, spelling
		/// included, or reads and writes use a different entry.
		/// </summary>
		private static string GoldIncreaseKey = "GoldIncrease";
		private static string ReturnGoldKey = "ReturnGold";
		private static string JewelKey = "Jewel";
		private static string ReturnFirstWaveKey = "ReturnFirstWave";
		private static string RerutnFirstKey = "RerutnFirst";
		private static string GoldAdsKey = "GoldAds";
		private static string ReturnIncreseKey = "ReturnIncrese";
		private static string TowerEhncIncreseKey = "TowerEhncIncrese";
		private static string HeroEhncIncreseKey = "HeroEhncIncrese";
		private static string GateEhncIncreseKey = "GateEhncIncrese";
		private static string MinionEhncIncreseKey = "MinionEhncIncrese";
		private static string FirstRewardsKey = "FirstRewards";
		private static string GetBossStoneKey = "GetBossStone";
		#endregion

		#region Data Values
		/// <summary>
		/// LoadFromDict, LoadFromSavedData and the Reset_ methods assign these backing fields
		/// directly through out parameters and return values. Going around the setters means
		/// loading never writes values back to GDEDataManager.
		/// </summary>
		private int _GoldFirst;
		private int _GoldIncrease;
		private int _ReturnGold;
		private int _Jewel;
		private int _ReturnFirstWave;
		private int _RerutnFirst;
		private float _GoldAds;
		private float _ReturnIncrese;
		private float _TowerEhncIncrese;
		private float _HeroEhncIncrese;
		private float _GateEhncIncrese;
		private float _MinionEhncIncrese;
			/// <summary>
			/// These lists have no setter. Adding, removing or replacing elements changes only this
			/// object until Set_FirstRewards or Set_GetBossStone is called.
			/// </summary>
			public List<int> FirstRewards;
			public List<int> GetBossStone;
		#endregion

		#region Data Properties
        public int GoldFirst 
        { 
			get
			{
				return _GoldFirst;
			}
			set
			{
				// The setter writes only on change, so assigning GoldFirst the value 50 twice
				// calls SetInt once.
				if (_GoldFirst != value) 
				{
					_GoldFirst = value; 
 		            GDEDataManager.SetInt(_key, GoldFirstKey, _GoldFirst); 
				}
			}
        }
        public int GoldIncrease 
        { 
			get
			{
				return _GoldIncrease;
			}
			set
			{
				if (_GoldIncrease != value) 
				{
					_GoldIncrease = value; 
 		            GDEDataManager.SetInt(_key, GoldIncreaseKey, _GoldIncrease); 
				}
			}
        }
        public int ReturnGold 
        { 
			get
			{
				return _ReturnGold;
			}
			set
			{
				if (_ReturnGold != value) 
				{
					_ReturnGold = value; 
 		            GDEDataManager.SetInt(_key, ReturnGoldKey, _ReturnGold); 
				}
			}
        }
        public int Jewel 
        { 
			get
			{
				return _Jewel;
			}
			set
			{
				if (_Jewel != value) 
				{
					_Jewel = value; 
 		            GDEDataManager.SetInt(_key, JewelKey, _Jewel); 
				}
			}
        }
        public int ReturnFirstWave 
        { 
			get
			{
				return _ReturnFirstWave;
			}
			set
			{
				if (_ReturnFirstWave != value) 
				{
					_ReturnFirstWave = value; 
 		            GDEDataManager.SetInt(_key, ReturnFirstWaveKey, _ReturnFirstWave); 
				}
			}
        }
        public int RerutnFirst 
        { 
			get
			{
				return _RerutnFirst;
			}
			set
			{
				if (_RerutnFirst != value) 
				{
					_RerutnFirst = value; 
 		            GDEDataManager.SetInt(_key, RerutnFirstKey, _RerutnFirst); 
				}
			}
        }
        public float GoldAds 
        { 
			get
			{
				return _GoldAds;
			}
			set
			{
				// The float comparison is exact, so 1.0f and 1.0000001f count as different and
				// trigger a write. NaN never equals itself, so assigning NaN writes every time.
				if (_GoldAds != value) 
				{
					_GoldAds = value; 
 		            GDEDataManager.SetFloat(_key, GoldAdsKey, _GoldAds); 
				}
			}
        }
        public float ReturnIncrese 
        { 
			get
			{
				return _ReturnIncrese;
			}
			set
			{
				if (_ReturnIncrese != value) 
				{
					_ReturnIncrese = value; 
 		            GDEDataManager.SetFloat(_key, ReturnIncreseKey, _ReturnIncrese); 
				}
			}
        }
        public float TowerEhncIncrese 
        { 
			get
			{
				return _TowerEhncIncrese;
			}
			set
			{
				if (_TowerEhncIncrese != value) 
				{
					_TowerEhncIncrese = value; 
 		            GDEDataManager.SetFloat(_key, TowerEhncIncreseKey, _TowerEhncIncrese); 
				}
			}
        }
        public float HeroEhncIncrese 
        { 
			get
			{
				return _HeroEhncIncrese;
			}
			set
			{
				if (_HeroEhncIncrese != value) 
				{
					_HeroEhncIncrese = value; 
 		            GDEDataManager.SetFloat(_key, HeroEhncIncreseKey, _HeroEhncIncrese); 
				}
			}
        }
        public float GateEhncIncrese 
        { 
			get
			{
				return _GateEhncIncrese;
			}
			set
			{
				if (_GateEhncIncrese != value) 
				{
					_GateEhncIncrese = value; 
 		            GDEDataManager.SetFloat(_key, GateEhncIncreseKey, _GateEhncIncrese); 
				}
			}
        }
        public float MinionEhncIncrese 
        { 
			get
			{
				return _MinionEhncIncrese;
			}
			set
			{
				if (_MinionEhncIncrese != value) 
				{
					_MinionEhncIncrese = value; 
 		            GDEDataManager.SetFloat(_key, MinionEhncIncreseKey, _MinionEhncIncrese); 
				}
			}
        }
		public void Set_FirstRewards() 
		{ 
 		    // This stores the whole current list under FirstRewardsKey and is the only path that
 		    // does so; call it after any change to the list.
 		    GDEDataManager.SetIntList(_key, FirstRewardsKey, FirstRewards); 
		}
		public void Set_GetBossStone() 
		{ 
 		    GDEDataManager.SetIntList(_key, GetBossStoneKey, GetBossStone); 
		}
		#endregion	
		
		#region Schema/Data Serialization
		/// <summary>
		/// The dictionary is built fresh from the in-memory values, read through the properties and
		/// list fields, with one entry per schema key plus the schema tag.
		/// </summary>
		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			// The "_gdeSchema" value is the same string as GDESchemaKeys.Reward.
			dict.Add( "_gdeSchema", "Reward" );

			dict.Merge(true, GoldFirst.ToGDEDict(GoldFirstKey));
			dict.Merge(true, GoldIncrease.ToGDEDict(GoldIncreaseKey));
			dict.Merge(true, ReturnGold.ToGDEDict(ReturnGoldKey));
			dict.Merge(true, Jewel.ToGDEDict(JewelKey));
			dict.Merge(true, ReturnFirstWave.ToGDEDict(ReturnFirstWaveKey));
			dict.Merge(true, RerutnFirst.ToGDEDict(RerutnFirstKey));
			dict.Merge(true, GoldAds.ToGDEDict(GoldAdsKey));
			dict.Merge(true, ReturnIncrese.ToGDEDict(ReturnIncreseKey));
			dict.Merge(true, TowerEhncIncrese.ToGDEDict(TowerEhncIncreseKey));
			dict.Merge(true, HeroEhncIncrese.ToGDEDict(HeroEhncIncreseKey));
			dict.Merge(true, GateEhncIncrese.ToGDEDict(GateEhncIncreseKey));
			dict.Merge(true, MinionEhncIncrese.ToGDEDict(MinionEhncIncreseKey));
			dict.Merge(true, FirstRewards.ToGDEDict(FirstRewardsKey));
			dict.Merge(true, GetBossStone.ToGDEDict(GetBossStoneKey));
			            
			return dict;
		}
		
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}

		/// <summary>
		/// _key is set first, then the fields are filled from dict, and finally LoadFromSavedData
		/// passes each field's current value as the default to GDEDataManager, so saved values win
		/// over dictionary values. For example, with dict GoldFirst 100 and a saved GoldFirst of
		/// 150, the field ends at 150; with nothing saved, it keeps 100.
		/// </summary>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			
			// only load defaults if we have a dictionary to load from
			if (dict == null) 
			{
				// A null dict skips the dictionary step, so the fields keep whatever they held
				// before and act as the defaults for the saved-data lookup.
				LoadFromSavedData( dataKey );
				return;
			}
			
			dict.TryGetInt(GoldFirstKey, out _GoldFirst);
			dict.TryGetInt(GoldIncreaseKey, out _GoldIncrease);
			dict.TryGetInt(ReturnGoldKey, out _ReturnGold);
			dict.TryGetInt(JewelKey, out _Jewel);
			dict.TryGetInt(ReturnFirstWaveKey, out _ReturnFirstWave);
			dict.TryGetInt(RerutnFirstKey, out _RerutnFirst);
			dict.TryGetFloat(GoldAdsKey, out _GoldAds);
			dict.TryGetFloat(ReturnIncreseKey, out _ReturnIncrese);
			dict.TryGetFloat(TowerEhncIncreseKey, out _TowerEhncIncrese);
			dict.TryGetFloat(HeroEhncIncreseKey, out _HeroEhncIncrese);
			dict.TryGetFloat(GateEhncIncreseKey, out _GateEhncIncrese);
			dict.TryGetFloat(MinionEhncIncreseKey, out _MinionEhncIncrese);
			dict.TryGetIntList(FirstRewardsKey, out FirstRewards);
			dict.TryGetIntList(GetBossStoneKey, out GetBossStone);
			LoadFromSavedData( dataKey );
		}
		
		/// <summary>
		/// Load the data for the GDERewardData specifed by the dataKey. If the specifed GDERewardData does not exist, 
		/// this function won't do anything.
		/// </summary>
		/// <param name="dataKey">Specifed key for the GDERewardData to load</param>
		public override void LoadFromSavedData( string dataKey )
		{
			// _key is set again here because this method is also called on its own, not only from
			// LoadFromDict.
			_key = dataKey;
			
			_GoldFirst = GDEDataManager.GetInt(_key, GoldFirstKey, _GoldFirst);
			_GoldIncrease = GDEDataManager.GetInt(_key, GoldIncreaseKey, _GoldIncrease);
			_ReturnGold = GDEDataManager.GetInt(_key, ReturnGoldKey, _ReturnGold);
			_Jewel = GDEDataManager.GetInt(_key, JewelKey, _Jewel);
			_ReturnFirstWave = GDEDataManager.GetInt(_key, ReturnFirstWaveKey, _ReturnFirstWave);
			_RerutnFirst = GDEDataManager.GetInt(_key, RerutnFirstKey, _RerutnFirst);
			_GoldAds = GDEDataManager.GetFloat(_key, GoldAdsKey, _GoldAds);
			_ReturnIncrese = GDEDataManager.GetFloat(_key, ReturnIncreseKey, _ReturnIncrese);
			_TowerEhncIncrese = GDEDataManager.GetFloat(_key, TowerEhncIncreseKey, _TowerEhncIncrese);
			_HeroEhncIncrese = GDEDataManager.GetFloat(_key, HeroEhncIncreseKey, _HeroEhncIncrese);
			_GateEhncIncrese = GDEDataManager.GetFloat(_key, GateEhncIncreseKey, _GateEhncIncrese);
			_MinionEhncIncrese = GDEDataManager.GetFloat(_key, MinionEhncIncreseKey, _MinionEhncIncrese);
			// The lists are replaced by whatever GetIntList returns, so an earlier reference to
			// FirstRewards or GetBossStone may no longer be the field's list.
			FirstRewards = GDEDataManager.GetIntList( _key, FirstRewardsKey, FirstRewards);
			GetBossStone = GDEDataManager.GetIntList( _key, GetBossStoneKey, GetBossStone);
		}
			
		/// <summary>
		/// A new item is created under a random GUID key and the values are copied through its
		/// setters. A scalar is written for the new key only if it differs from the new object's
		/// starting field value; a GoldFirst of 0 equals that starting 0 and is not written.
		/// </summary>
		public GDERewardData ShallowClone()
		{
			string newKey = Guid.NewGuid().ToString();
			GDERewardData newData = new GDERewardData(newKey);

			newData.GoldFirst = GoldFirst;
			newData.GoldIncrease = GoldIncrease;
			newData.ReturnGold = ReturnGold;
			newData.Jewel = Jewel;
			newData.ReturnFirstWave = ReturnFirstWave;
			newData.RerutnFirst = RerutnFirst;
			newData.GoldAds = GoldAds;
			newData.ReturnIncrese = ReturnIncrese;
			newData.TowerEhncIncrese = TowerEhncIncrese;
			newData.HeroEhncIncrese = HeroEhncIncrese;
			newData.GateEhncIncrese = GateEhncIncrese;
			newData.MinionEhncIncrese = MinionEhncIncrese;
			// Each list is copied into a new List and then stored with its Set_ method, so the
			// clone never shares a list with this object. The List<int> copy constructor throws
			// ArgumentNullException when the source list is null.
			newData.FirstRewards = new List<int>(FirstRewards);
			newData.Set_FirstRewards();
			newData.GetBossStone = new List<int>(GetBossStone);
			newData.Set_GetBossStone();
			return newData;
		}
		
		public GDERewardData DeepClone()
		{
			// ShallowClone already copies both lists, which hold only ints, so its result shares
			// no mutable state with this object and is returned as is.
			GDERewardData newData = this.ShallowClone();
			return newData;
		}
		
		#endregion
		
		#region Individual Resets
		/// <summary>
		/// Each Reset_ method restores one key to its default in GDEDataManager, fetches this
		/// item's dictionary with Get and re-reads only that field. Every other field is left
		/// untouched, even if its saved value differs.
		/// </summary>
		public void Reset_GoldFirst()
		{
			GDEDataManager.ResetToDefault(_key, GoldFirstKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(GoldFirstKey, out _GoldFirst); 
		}
		public void Reset_GoldIncrease()
		{
			GDEDataManager.ResetToDefault(_key, GoldIncreaseKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(GoldIncreaseKey, out _GoldIncrease); 
		}
		public void Reset_ReturnGold()
		{
			GDEDataManager.ResetToDefault(_key, ReturnGoldKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(ReturnGoldKey, out _ReturnGold); 
		}
		public void Reset_Jewel()
		{
			GDEDataManager.ResetToDefault(_key, JewelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(JewelKey, out _Jewel); 
		}
		public void Reset_ReturnFirstWave()
		{
			GDEDataManager.ResetToDefault(_key, ReturnFirstWaveKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(ReturnFirstWaveKey, out _ReturnFirstWave); 
		}
		public void Reset_RerutnFirst()
		{
			GDEDataManager.ResetToDefault(_key, RerutnFirstKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(RerutnFirstKey, out _RerutnFirst); 
		}
		public void Reset_GoldAds()
		{
			GDEDataManager.ResetToDefault(_key, GoldAdsKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(GoldAdsKey, out _GoldAds); 
		}
		public void Reset_ReturnIncrese()
		{
			GDEDataManager.ResetToDefault(_key, ReturnIncreseKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(ReturnIncreseKey, out _ReturnIncrese); 
		}
		public void Reset_TowerEhncIncrese()
		{
			GDEDataManager.ResetToDefault(_key, TowerEhncIncreseKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(TowerEhncIncreseKey, out _TowerEhncIncrese); 
		}
		public void Reset_HeroEhncIncrese()
		{
			GDEDataManager.ResetToDefault(_key, HeroEhncIncreseKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(HeroEhncIncreseKey, out _HeroEhncIncrese); 
		}
		public void Reset_GateEhncIncrese()
		{
			GDEDataManager.ResetToDefault(_key, GateEhncIncreseKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(GateEhncIncreseKey, out _GateEhncIncrese); 
		}
		public void Reset_MinionEhncIncrese()
		{
			GDEDataManager.ResetToDefault(_key, MinionEhncIncreseKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(MinionEhncIncreseKey, out _MinionEhncIncrese); 
		}
		public void Reset_FirstRewards()
		{
			GDEDataManager.ResetToDefault(_key, FirstRewardsKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// TryGetIntList assigns the field through out, so the list object is replaced rather
			// than refilled, and outside references to the old list stop tracking the field.
			dict.TryGetIntList(FirstRewardsKey, out FirstRewards); 
		}
		public void Reset_GetBossStone()
		{
			GDEDataManager.ResetToDefault(_key, GetBossStoneKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetIntList(GetBossStoneKey, out GetBossStone); 
		}
		/// <summary>
		/// All fourteen keys are reset before anything is reloaded, so the single Get afterwards
		/// returns a dictionary taken after every default has been applied.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, GoldFirstKey);
			GDEDataManager.ResetToDefault(_key, GoldIncreaseKey);
			GDEDataManager.ResetToDefault(_key, ReturnGoldKey);
			GDEDataManager.ResetToDefault(_key, JewelKey);
			GDEDataManager.ResetToDefault(_key, GoldAdsKey);
			GDEDataManager.ResetToDefault(_key, ReturnFirstWaveKey);
			GDEDataManager.ResetToDefault(_key, RerutnFirstKey);
			GDEDataManager.ResetToDefault(_key, ReturnIncreseKey);
			GDEDataManager.ResetToDefault(_key, TowerEhncIncreseKey);
			GDEDataManager.ResetToDefault(_key, HeroEhncIncreseKey);
			GDEDataManager.ResetToDefault(_key, GateEhncIncreseKey);
			GDEDataManager.ResetToDefault(_key, MinionEhncIncreseKey);
			GDEDataManager.ResetToDefault(_key, FirstRewardsKey);
			GDEDataManager.ResetToDefault(_key, GetBossStoneKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// LoadFromDict copies every field from dict and then runs LoadFromSavedData. If Get
			// yields a null dict, the fields are still reloaded from saved data.
			LoadFromDict(_key, dict);
		}
		#endregion
	}
}
