/*
 * Provides the EntitySpaces collection and query classes for SEventType. The abstract base
 * collection wires each query it initializes to its own connection and load callback. The query
 * base exposes one string column item per field. The concrete collection keeps a lazily created
 * query that Query, GetDynamicQuery and Load share, and a loaded query hands its DataTable to
 * OnQueryLoaded, which fills the collection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	#region SEventTypeCollection

	public abstract class esSEventTypeCollection : CollectionBase
	{
		public esSEventTypeCollection()
		{

		}

		protected override string GetCollectionName()
		{
			return "SEventTypeCollection";
		}

		/// <summary>
		/// Routes the query's result to OnQueryLoaded and gives it the collection's connection, so
		/// the query reads through the same connection as the collection.
		/// </summary>
		protected void InitQuery(esSEventTypeQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		#region QueryLoaded

		/// <summary>
		/// Fills the collection from the loaded table and reports whether any rows came back: an
		/// empty table gives false, one or more rows give true.
		/// </summary>
		protected bool OnQueryLoaded(System.Data.DataTable table)
		{
			this.PopulateCollection(table);
			
			if (this.RowCount > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Casts with "as", so a query of another type reaches InitQuery as null.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esSEventTypeQuery);
		}

		#region Casting Helpers

		public virtual SEventType DetachEntity(SEventType entity)
		{
			return base.DetachEntity(entity) as SEventType;
		}
		
		public virtual SEventType AttachEntity(SEventType entity)
		{
			return base.AttachEntity(entity) as SEventType;
		}
		
		#endregion

		public virtual void Combine(SEventTypeCollection collection)
		{
			base.Combine(collection);
		}

		/// <summary>
		/// Hides the base indexer to return SEventType; an item of another type reads as null.
		/// </summary>
		public new SEventType this[int index]
		{
			get { return base[index] as SEventType; }
		}

		public override Type GetEntityType() 
		{
			return typeof(SEventType);
		}
	}
    
	#endregion createcollection
	
	#region SEventTypeQuery

	/// <summary>
	/// Every column, EventType included, is exposed as a String query item, and each read creates a
	/// new esQueryItem.
	/// </summary>
	public abstract class esSEventTypeQuery : QueryBase
	{
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return SEventTypeMetadata.Meta(); }
		}
		public esQueryItem EventType
		{
			get { return new esQueryItem(this, SEventTypeMetadata.ColumnNames.EventType, esSystemType.String); }
		}

		public esQueryItem RecordGPS
		{
			get { return new esQueryItem(this, SEventTypeMetadata.ColumnNames.RecordGPS, esSystemType.String); }
		}

		public esQueryItem EventGroup
		{
			get { return new esQueryItem(this, SEventTypeMetadata.ColumnNames.EventGroup, esSystemType.String); }
		}

		public esQueryItem Additional1
		{
			get { return new esQueryItem(this, SEventTypeMetadata.ColumnNames.Additional1, esSystemType.String); }
		}

		public esQueryItem Additional2
		{
			get { return new esQueryItem(this, SEventTypeMetadata.ColumnNames.Additional2, esSystemType.String); }
		}

		public esQueryItem TimeLog
		{
			get { return new esQueryItem(this, SEventTypeMetadata.ColumnNames.TimeLog, esSystemType.String); }
		}

		public esQueryItem Attributes
		{
			get { return new esQueryItem(this, SEventTypeMetadata.ColumnNames.Attributes, esSystemType.String); }
		}

		#region Parameters

		#endregion

		#region Helper Functions

		#endregion
	}
	
	#endregion createquery
	
	#region SEventTypeCollection
	
	public class SEventTypeCollection : esSEventTypeCollection, System.Collections.Generic.IEnumerable<SEventType>, System.Collections.IEnumerable
	{
		private SEventTypeQuery query;

		/// <summary>
		/// Copies references into a new List by enumerating, so later changes to either side do not
		/// affect the other.
		/// </summary>
		public static implicit operator System.Collections.Generic.List<SEventType>(SEventTypeCollection coll)
		{
			System.Collections.Generic.List<SEventType> list = new System.Collections.Generic.List<SEventType>();
			
			foreach (SEventType emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
		
		public SEventTypeCollection()
		{
		}

		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SEventTypeQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return SEventTypeMetadata.Meta(); }
		}

		// Create an Entity for each rows
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new SEventType(row);
		}
		
		// Create a new Entity
		protected override esEntity CreateEntity()
		{
			return new SEventType();
		}
		
		public SEventTypeQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new SEventTypeQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Adopts the caller's query, wires it through InitQuery, then loads it. The bool comes
		/// from the query's Load.
		/// </summary>
		public bool Load(SEventTypeQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public SEventType AddNew()
		{
			SEventType entity = this.AddNewEntity() as SEventType;
			return entity;
		}
		
		/// <summary>
		/// The key here is the EventType string, boxed to call the base object overload; a miss
		/// gives null.
		/// </summary>
		public SEventType FindByPrimaryKey(String eventType)
		{
			return this.FindByPrimaryKey((object)eventType) as SEventType;
		}

		#region IEnumerable<SEventType> Members

		/// <summary>
		/// Items are cast with "as", so any item that is not an SEventType is yielded as null.
		/// </summary>
		System.Collections.Generic.IEnumerator<SEventType> System.Collections.Generic.IEnumerable<SEventType>.GetEnumerator()
		{
			foreach (object obj in (System.Collections.IEnumerable)this)
			{
				yield return obj as SEventType;
			}
		}

		#endregion
	}
	
	#endregion createcollection

	#region SEventTypeQuery
	
	public class SEventTypeQuery : esSEventTypeQuery
	{
		public SEventTypeQuery()
		{
		}
		
		/// <summary>
		/// Sets the join alias after the base constructor has run.
		/// </summary>
		public SEventTypeQuery(string joinAlias) : base()
		{
			this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "SEventTypeQuery";
		}
	}
	
	#endregion

}
