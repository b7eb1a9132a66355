/*
 * Describes the M_Questionnaire table to the data layer: seven columns with their ordinals,
 * lengths, keys and nullability, and a default provider map from each property to a database type
 * and a .NET type. A single instance is created when the static field at the end of the class is
 * initialised. That initialiser builds the delegate dictionary, creates the instance, registers
 * the esDefault map builder and calls it once, so the map is built and cached up front. Meta()
 * hands out the singleton, and GetProviderMetadata runs the builder registered under a given name.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class MQuestionnaireMetadata : esMetadata, IMetadata
	{
	
		#region Singleton
		static MQuestionnaireMetadata meta;
		
		/// <summary>
		/// Maps a provider map name to the method that builds that map; the code here adds only
		/// esDefault.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;
		
		protected MQuestionnaireMetadata()
		{
			this._columns = new esColumnMetadataCollection();

			esColumnMetadata col;

			// Both this column and the next set IsInPrimaryKey, so the key is composite: ID first,
			// then version.
			col = new esColumnMetadata("QuestionnaireID", 0, typeof(string), esSystemType.String);
			col.PropertyName = "QuestionnaireID";
			col.IsInPrimaryKey = true;
			col.CharacterMaxLength = 50;
			this._columns.Add(col);

			col = new esColumnMetadata("QuestionnaireVersion", 1, typeof(string), esSystemType.String);
			col.PropertyName = "QuestionnaireVersion";
			col.IsInPrimaryKey = true;
			col.CharacterMaxLength = 50;
			this._columns.Add(col);

			col = new esColumnMetadata("Questions", 2, typeof(string), esSystemType.String);
			col.PropertyName = "Questions";			
			// This length goes with the ntext type map for Questions below; the first three
			// columns leave IsNullable unset, unlike the four menu columns.
			col.CharacterMaxLength = 536870911;
			this._columns.Add(col);

			col = new esColumnMetadata("MenuClass", 3, typeof(string), esSystemType.String);
			col.PropertyName = "MenuClass";
			col.IsNullable = true;
			col.CharacterMaxLength = 50;
			this._columns.Add(col);

			col = new esColumnMetadata("MenuIcon", 4, typeof(string), esSystemType.String);
			col.PropertyName = "MenuIcon";
			col.IsNullable = true;
			col.CharacterMaxLength = 50;
			this._columns.Add(col);

			col = new esColumnMetadata("MenuIconSource", 5, typeof(string), esSystemType.String);
			col.PropertyName = "MenuIconSource";
			col.IsNullable = true;
			col.CharacterMaxLength = 50;
			this._columns.Add(col);

			col = new esColumnMetadata("MenuSubTitleType", 6, typeof(string), esSystemType.String);
			col.PropertyName = "MenuSubTitleType";
			col.IsNullable = true;
			col.CharacterMaxLength = 1;
			this._columns.Add(col);

		}
		#endregion
	
		static public MQuestionnaireMetadata Meta()
		{
			return meta;
		}
		
		
		public Guid DataID
		{
			get { return base._dataID; }
		}	

		public bool MultiProviderMode
		{
			get { return false; }
		}	

		public esColumnMetadataCollection Columns
		{
			get	{ return base._columns; }
		}	

		#region ColumnNames
		public class ColumnNames
		{ 
            public const string QuestionnaireID = "QuestionnaireID";
            public const string QuestionnaireVersion = "QuestionnaireVersion";
            public const string Questions = "Questions";
            public const string MenuClass = "MenuClass";
            public const string MenuIcon = "MenuIcon";
            public const string MenuIconSource = "MenuIconSource";
            public const string MenuSubTitleType = "MenuSubTitleType";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
            public const string QuestionnaireID = "QuestionnaireID";
            public const string QuestionnaireVersion = "QuestionnaireVersion";
            public const string Questions = "Questions";
            public const string MenuClass = "MenuClass";
            public const string MenuIcon = "MenuIcon";
            public const string MenuIconSource = "MenuIconSource";
            public const string MenuSubTitleType = "MenuSubTitleType";
		}
		#endregion		
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for any name that was never
			// registered, so the null branch is reached only if a null delegate was stored.
			MapToMeta mapDelegate = mapDelegates[mapName];
			
			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		
		#region MAP esDefault
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(MQuestionnaireMetadata))
			{
                if (MQuestionnaireMetadata.mapDelegates == null)
                {
                    MQuestionnaireMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				if (MQuestionnaireMetadata.meta == null)
				{
					MQuestionnaireMetadata.meta = new MQuestionnaireMetadata();
				}				
			
				// The delegate is bound to the instance just created, so the map lands in that
				// instance's _providerMetadataMaps; the call on the next lines builds it eagerly.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);					
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{	
			// The map is built only when it is absent, and it is always stored and returned under
			// esDefault, so repeated calls reuse one cached object.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata  meta = new esProviderSpecificMetadata ();
				
				// Type maps are keyed by property name, and each pairs a database column type with
				// a .NET type.
				meta.AddTypeMap("QuestionnaireID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("QuestionnaireVersion", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Questions", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("MenuClass", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MenuIcon", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MenuIconSource", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MenuSubTitleType", new esTypeMap("nchar", "System.String"));			
				
				
				meta.Source = "M_Questionnaire";
				meta.Destination = "M_Questionnaire";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}

		#endregion	
		
		/// <summary>
		/// Assigning this field runs the registration during the type's static initialisation,
		/// before Meta() can read meta; the 0 it stores is not read here.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
