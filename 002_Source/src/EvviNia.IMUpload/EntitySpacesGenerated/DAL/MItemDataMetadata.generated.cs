/*
 * Registers and builds the "esDefault" provider mapping for the item metadata. The registration
 * method runs from a static field initializer, wraps the instance's esDefault method in a
 * delegate, stores it in mapDelegates and calls it once. esDefault creates and caches a database
 * type map for each column, together with the table name.
 */
using System;  
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public partial class MItemDataMetadata : esMetadata, IMetadata
	{
		#region MapDelegates
		
		static private int RegisterDelegateesDefault()
		{
			// Locking on the type object serializes this block with any other code that locks the
			// same object.
			lock(typeof(MItemDataMetadata))
			{ 
				if(MItemDataMetadata.mapDelegates == null)
				{
					MItemDataMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
				
				// Handles the case where meta is not yet assigned when this runs, so the delegate
				// never wraps a null instance.
				if(MItemDataMetadata.meta == null)
				{
					MItemDataMetadata.meta = new MItemDataMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(MItemDataMetadata.meta.esDefault);
				// Dictionary.Add throws on a duplicate key, so this must run only once; a type's
				// static initializer runs once per app domain.
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the delegate now builds and caches the type maps, so the first query
				// does not have to.
				mapMethod("esDefault");
			}
			
			return 0;
		}		
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The map is built only on the first call; later calls return the stored object.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();		
				meta.AddTypeMap("InternalItemID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalTaskID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemIDMatchMode", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PrimaryIdentifierType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemCreationTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("UserCreated", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DisplayedItemID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SecondaryItemID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SignatureRequired", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PhotoRequired", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemAttributes", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("ExpectedQuantity", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("ItemLevelDataCapture", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("SecondaryIdentifierType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Deleted", new esTypeMap("nvarchar", "System.String"));			
				// Reads and writes both target the M_ItemData table.
				meta.Source = "M_ItemData";
				meta.Destination = "M_ItemData";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}

		#endregion	
	}
}
