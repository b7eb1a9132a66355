/*
 * Generated base types for the CHht collection and its query. In esCHhtCollection, InitQuery
 * connects a query to the collection. The query's load callback becomes OnQueryLoaded, which fills
 * the collection from the returned DataTable, and the query takes the collection's connection.
 * esCHhtQuery exposes one esQueryItem per CHht column, named from CHhtMetadata, for building
 * filters and selections.
 */
using System;
using System.Collections;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esCHhtCollection : CollectionBase
	{
		public esCHhtCollection()
		{
		
		}

		protected override string GetCollectionName()
		{
			return "CHhtCollection";
		}

		#region Query Logic		
		/// <summary>
		/// Must run before a query loads. Without the delegate the loaded table would not reach
		/// this collection, and without the connection the query would not share the collection's
		/// connection.
		/// </summary>
		protected void InitQuery(esCHhtQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		/// <summary>
		/// Returns true only when at least one row was loaded, so an empty result reports false
		/// after the collection is populated.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
			if (this.RowCount > 0)
			{
				return true;
			}

			return false;
		}
			
		/// <summary>
		/// Used by the base class for queries it attaches, and it expects an esCHhtQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esCHhtQuery);
		}
		#endregion
		
		#region Housekeeping methods

		
		public virtual CHht DetachEntity(CHht entity)
		{
			return base.DetachEntity(entity) as CHht;
		}
		
		public virtual CHht AttachEntity(CHht entity)
		{
			return base.AttachEntity(entity) as CHht;
		}
		
		public virtual void Combine(CHhtCollection collection)
		{
			base.Combine(collection);
		}
		
		/// <summary>
		/// Hides the base indexer to return CHht, and the as cast gives null for any other element
		/// type.
		/// </summary>
		new public CHht this[int index]
		{
			get
			{
				return base[index] as CHht;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(CHht);
		}
		#endregion
	}
	

	
	public abstract class esCHhtQuery : QueryBase
	{		
		override protected IMetadata Meta
		{
			get
			{
				return CHhtMetadata.Meta();
			}
		}
		
		#region Convenience Properties

		/// <summary>
		/// Each getter builds a new esQueryItem bound to this query, so every use starts from a
		/// fresh item. The system type passed in is DateTime for LastUserChange and String for
		/// every other column.
		/// </summary>
		public esQueryItem SerialNo
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.SerialNo, esSystemType.String); }
		}
				
		public esQueryItem CustomerHHTID
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.CustomerHHTID, esSystemType.String); }
		}
				
		public esQueryItem HHTType
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.HHTType, esSystemType.String); }
		}
				
		public esQueryItem Imei
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.Imei, esSystemType.String); }
		}
				
		public esQueryItem PhoneNumber
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.PhoneNumber, esSystemType.String); }
		}
				
		public esQueryItem LoggedOnUserID
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.LoggedOnUserID, esSystemType.String); }
		}
				
		public esQueryItem LastUserChange
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.LastUserChange, esSystemType.DateTime); }
		}
				
		public esQueryItem LastOperatingSite
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.LastOperatingSite, esSystemType.String); }
		}
				
		public esQueryItem AppVersion
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.AppVersion, esSystemType.String); }
		}
				
		public esQueryItem FirmwareVersion
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.FirmwareVersion, esSystemType.String); }
		}
				
		public esQueryItem PackageVersion
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.PackageVersion, esSystemType.String); }
		}
				
		public esQueryItem SystemImageVersion
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.SystemImageVersion, esSystemType.String); }
		}
				
		public esQueryItem MacAddress
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.MacAddress, esSystemType.String); }
		}
				
		public esQueryItem BluetoothDeviceAddress
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.BluetoothDeviceAddress, esSystemType.String); }
		}
				
		public esQueryItem DeviceAttributes
		{
			get { return new esQueryItem(this, CHhtMetadata.ColumnNames.DeviceAttributes, esSystemType.String); }
		}
		
		#endregion
		
	}
}
