/*
 * Holds one Shop record in memory and mirrors it to GDEDataManager under _key, in the same pattern
 * as the reward data. The scalar properties write through on change, while the BasicVal float list
 * is a public field stored only by Set_BasicVal. LoadFromDict takes values from a schema
 * dictionary, then LoadFromSavedData overrides them with what is saved for the key, and SaveToDict
 * writes the current values out with the Shop schema tag. ResetAll restores all eight defaults and
 * reloads, and ShallowClone copies the record under a new GUID key.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
                
namespace GameDataEditor
{
	public class GDEShopData : IGDEData
	{
		/// <summary>
		/// The item is registered under the Shop schema name and key before any setter can write to
		/// it.
		/// </summary>
		public GDEShopData( string key ) : base( key ) { GDEDataManager.RegisterItem(this.SchemaName<GDEShopData>(), key); }
					
		#region Schema Property Keys
		// holds property names as defined in GDE
		private static string IndexKey = "Index";
		private static string PriceKey = "Price";
		private static string SalePriceKey = "SalePrice";
		private static string NameKey = "Name";
		private static string TapKindKey = "TapKind";
		private static string TypeKey = "Type";
		private static string IconNameKey = "IconName";
		private static string BasicValKey = "BasicVal";
		#endregion

		#region Data Values
		private int _Index;
		private float _Price;
		private float _SalePrice;
		private string _Name;
		private string _TapKind;
		private string _Type;
		private string _IconName;
			/// <summary>
			/// Changes to BasicVal stay local to this object until Set_BasicVal is called.
			/// </summary>
			public List<float> BasicVal;
		#endregion

		#region Data Properties
        public int Index 
        { 
			get
			{
				return _Index;
			}
			set
			{
				if (_Index != value) 
				{
					_Index = value; 
 		            GDEDataManager.SetInt(_key, IndexKey, _Index); 
				}
			}
        }
        public float Price 
        { 
			get
			{
				return _Price;
			}
			set
			{
				// Prices are compared exactly as floats, so even a tiny rounding difference counts
				// as a change and is written.
				if (_Price != value) 
				{
					_Price = value; 
 		            GDEDataManager.SetFloat(_key, PriceKey, _Price); 
				}
			}
        }
        public float SalePrice 
        { 
			get
			{
				return _SalePrice;
			}
			set
			{
				if (_SalePrice != value) 
				{
					_SalePrice = value; 
 		            GDEDataManager.SetFloat(_key, SalePriceKey, _SalePrice); 
				}
			}
        }
        public string Name 
        { 
			get
			{
				return _Name;
			}
			set
			{
				// String != compares content, so an equal string from another source is not
				// written. Moving between null and text, or from "a" to "A", is written.
				if (_Name != value) 
				{
					_Name = value; 
 		            GDEDataManager.SetString(_key, NameKey, _Name); 
				}
			}
        }
        public string TapKind 
        { 
			get
			{
				return _TapKind;
			}
			set
			{
				if (_TapKind != value) 
				{
					_TapKind = value; 
 		            GDEDataManager.SetString(_key, TapKindKey, _TapKind); 
				}
			}
        }
        public string Type 
        { 
			get
			{
				return _Type;
			}
			set
			{
				if (_Type != value) 
				{
					_Type = value; 
 		            GDEDataManager.SetString(_key, TypeKey, _Type); 
				}
			}
        }
        public string IconName 
        { 
			get
			{
				return _IconName;
			}
			set
			{
				if (_IconName != value) 
				{
					_IconName = value; 
 		            GDEDataManager.SetString(_key, IconNameKey, _IconName); 
				}
			}
        }
		public void Set_BasicVal() 
		{ 
 		    GDEDataManager.SetFloatList(_key, BasicValKey, BasicVal); 
		}
		#endregion	
		
		#region Schema/Data Serialization
		/// <summary>
		/// The "_gdeSchema" value is the same string as GDESchemaKeys.Shop.
		/// </summary>
		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add( "_gdeSchema", "Shop" );

			dict.Merge(true, Index.ToGDEDict(IndexKey));
			dict.Merge(true, Price.ToGDEDict(PriceKey));
			dict.Merge(true, SalePrice.ToGDEDict(SalePriceKey));
			dict.Merge(true, Name.ToGDEDict(NameKey));
			dict.Merge(true, TapKind.ToGDEDict(TapKindKey));
			dict.Merge(true, Type.ToGDEDict(TypeKey));
			dict.Merge(true, IconName.ToGDEDict(IconNameKey));
			dict.Merge(true, BasicVal.ToGDEDict(BasicValKey));
			            
			return dict;
		}
		
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}

		/// <summary>
		/// Dictionary values are read first and then overridden by saved data, because
		/// LoadFromSavedData passes each field as the default. For example, with dict Price 5 and a
		/// saved Price of 4, the field ends at 4. A null dict goes straight to the saved-data step.
		/// </summary>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			
			// only load defaults if we have a dictionary to load from
			if (dict == null) 
			{
				LoadFromSavedData( dataKey );
				return;
			}
			
			dict.TryGetInt(IndexKey, out _Index);
			dict.TryGetFloat(PriceKey, out _Price);
			dict.TryGetFloat(SalePriceKey, out _SalePrice);
			dict.TryGetString(NameKey, out _Name);
			dict.TryGetString(TapKindKey, out _TapKind);
			dict.TryGetString(TypeKey, out _Type);
			dict.TryGetString(IconNameKey, out _IconName);
			dict.TryGetFloatList(BasicValKey, out BasicVal);
			LoadFromSavedData( dataKey );
		}
		
		/// <summary>
		/// Load the data for the GDEShopData specifed by the dataKey. If the specifed GDEShopData does not exist, 
		/// this function won't do anything.
		/// </summary>
		/// <param name="dataKey">Specifed key for the GDEShopData to load</param>
		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			
			_Index = GDEDataManager.GetInt(_key, IndexKey, _Index);
			_Price = GDEDataManager.GetFloat(_key, PriceKey, _Price);
			_SalePrice = GDEDataManager.GetFloat(_key, SalePriceKey, _SalePrice);
			_Name = GDEDataManager.GetString(_key, NameKey, _Name);
			_TapKind = GDEDataManager.GetString(_key, TapKindKey, _TapKind);
			_Type = GDEDataManager.GetString(_key, TypeKey, _Type);
			_IconName = GDEDataManager.GetString(_key, IconNameKey, _IconName);
			// BasicVal is replaced by the returned list rather than refilled.
			BasicVal = GDEDataManager.GetFloatList( _key, BasicValKey, BasicVal);
		}
			
		/// <summary>
		/// The clone's fields start at 0 or null, so a copied value equal to that, such as a null
		/// Name or a Price of 0, is not written for the new key. The strings are immutable, so
		/// sharing them gives the clone no link to this object.
		/// </summary>
		public GDEShopData ShallowClone()
		{
			string newKey = Guid.NewGuid().ToString();
			GDEShopData newData = new GDEShopData(newKey);

			newData.Index = Index;
			newData.Price = Price;
			newData.SalePrice = SalePrice;
			newData.Name = Name;
			newData.TapKind = TapKind;
			newData.Type = Type;
			newData.IconName = IconName;
			// The list copy throws ArgumentNullException if BasicVal is null. Set_BasicVal then
			// stores the copy, since assigning the field alone writes nothing.
			newData.BasicVal = new List<float>(BasicVal);
			newData.Set_BasicVal();
			return newData;
		}
		
		public GDEShopData DeepClone()
		{
			GDEShopData newData = this.ShallowClone();
			return newData;
		}
		
		#endregion
		
		#region Individual Resets
		/// <summary>
		/// Only the one key is reset, and only its field is re-read from the item's dictionary.
		/// </summary>
		public void Reset_Index()
		{
			GDEDataManager.ResetToDefault(_key, IndexKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(IndexKey, out _Index); 
		}
		public void Reset_Price()
		{
			GDEDataManager.ResetToDefault(_key, PriceKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(PriceKey, out _Price); 
		}
		public void Reset_SalePrice()
		{
			GDEDataManager.ResetToDefault(_key, SalePriceKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(SalePriceKey, out _SalePrice); 
		}
		public void Reset_Name()
		{
			GDEDataManager.ResetToDefault(_key, NameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(NameKey, out _Name); 
		}
		public void Reset_TapKind()
		{
			GDEDataManager.ResetToDefault(_key, TapKindKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(TapKindKey, out _TapKind); 
		}
		public void Reset_Type()
		{
			GDEDataManager.ResetToDefault(_key, TypeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(TypeKey, out _Type); 
		}
		public void Reset_IconName()
		{
			GDEDataManager.ResetToDefault(_key, IconNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(IconNameKey, out _IconName); 
		}
		public void Reset_BasicVal()
		{
			GDEDataManager.ResetToDefault(_key, BasicValKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// The out assignment swaps in a new list object, so references taken earlier no longer
			// follow the field.
			dict.TryGetFloatList(BasicValKey, out BasicVal); 
		}
		/// <summary>
		/// All eight keys are reset before the single Get, and LoadFromDict then reloads every
		/// field, falling back to saved data alone if the dictionary is null.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, IndexKey);
			GDEDataManager.ResetToDefault(_key, NameKey);
			GDEDataManager.ResetToDefault(_key, TapKindKey);
			GDEDataManager.ResetToDefault(_key, TypeKey);
			GDEDataManager.ResetToDefault(_key, PriceKey);
			GDEDataManager.ResetToDefault(_key, BasicValKey);
			GDEDataManager.ResetToDefault(_key, IconNameKey);
			GDEDataManager.ResetToDefault(_key, SalePriceKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
		#endregion
	}
}
