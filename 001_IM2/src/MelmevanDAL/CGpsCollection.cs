/*
 * Provides the typed collection and query layer for GPS rows over EntitySpaces. esCGpsQuery
 * exposes one query item per column; esCGpsCollection wires a query so that the DataTable it loads
 * is poured into the collection; CGpsCollection and CGpsQuery are the concrete types. A
 * CGpsCollection keeps one query in its query field: Query or GetDynamicQuery creates it lazily,
 * Load replaces it and QueryReset drops it. Every path that sets the field passes the query
 * through InitQuery, which attaches the load callback and copies the collection's connection.
 * Entities come back typed as CGps by casting the results of base-collection members.
 */
using System;
using System.Collections.Generic;
using System.Data;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{

	public abstract class esCGpsCollection : CollectionBase
	{
		public esCGpsCollection()
		{
        }

		protected override string GetCollectionName()
		{
			return "CGpsCollection";
		}

		/// <summary>
		/// Hooks the query to this collection: loaded rows reach OnQueryLoaded, and the query runs
		/// on the same connection as the collection. A null query throws NullReferenceException
		/// here.
		/// </summary>
		protected void InitQuery(esCGpsQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Fills the collection from the loaded table, then reports whether it holds any rows; an
		/// empty table gives false.
		/// </summary>
		protected bool OnQueryLoaded(System.Data.DataTable table)
		{
			this.PopulateCollection(table);

			
			if (this.RowCount > 0)
			{
				return true;
			}
					
			return false;
		}

		/// <summary>
		/// The query must be an esCGpsQuery; any other type becomes null through the as cast, and
		/// InitQuery then throws.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esCGpsQuery);
		}

		#region Detach/Attach methods
		
		public virtual CGps DetachEntity(CGps entity)
		{
			return base.DetachEntity(entity) as CGps;
		}
		
		public virtual CGps AttachEntity(CGps entity)
		{
			return base.AttachEntity(entity) as CGps;
		}
		public virtual void Combine(CGpsCollection collection)
		{
			base.Combine(collection);
		}

		/// <summary>
		/// Hides the base indexer to return CGps; an element of another type comes back as null
		/// from the as cast.
		/// </summary>
		new public CGps this[int index]
		{
			get
			{
				return base[index] as CGps;
			}
		}
		
		#endregion
		
		#region GetEntityType Method
		
		public override Type GetEntityType()
		{
			return typeof(CGps);
		}
		#endregion
	}



	public abstract class esCGpsQuery : QueryBase
	{

        override protected IMetadata Meta
		{
			get 
			{
				return CGpsMetadata.Meta();
			}
		}	

		#region QueryItem Properties
		
		/// <summary>
		/// Each getter builds a new esQueryItem from the column name in CGpsMetadata.ColumnNames
		/// and the column's system type, so items are not shared between uses.
		/// </summary>
		public esQueryItem Id
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.Id, esSystemType.Guid);
			}
		} 
		
		public esQueryItem SerialNo
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.SerialNo, esSystemType.String);
			}
		} 
		
		public esQueryItem DeviceTime
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.DeviceTime, esSystemType.DateTime);
			}
		} 
		
		public esQueryItem Latitude
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.Latitude, esSystemType.Double);
			}
		} 
		
		public esQueryItem Longitude
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.Longitude, esSystemType.Double);
			}
		} 
		
		public esQueryItem Speed
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.Speed, esSystemType.Double);
			}
		} 
		
		public esQueryItem GPSTime
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.GPSTime, esSystemType.DateTime);
			}
		} 
		
		public esQueryItem Heading
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.Heading, esSystemType.Decimal);
			}
		} 
		
		public esQueryItem AboveSeaLevel
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.AboveSeaLevel, esSystemType.Decimal);
			}
		} 
		
		public esQueryItem Pdop
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.Pdop, esSystemType.Decimal);
			}
		} 
		
		public esQueryItem Vdop
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.Vdop, esSystemType.Decimal);
			}
		} 
		
		public esQueryItem Hdop
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.Hdop, esSystemType.Decimal);
			}
		} 
		
		public esQueryItem OperatingSiteID
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.OperatingSiteID, esSystemType.String);
			}
		} 
		
		public esQueryItem UserID
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.UserID, esSystemType.String);
			}
		} 
		
		public esQueryItem VehicleID
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.VehicleID, esSystemType.String);
			}
		} 
		
		public esQueryItem FixType
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.FixType, esSystemType.String);
			}
		} 
		
		public esQueryItem FixQuality
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.FixQuality, esSystemType.String);
			}
		} 
		
		public esQueryItem InternalJobSetID
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.InternalJobSetID, esSystemType.String);
			}
		} 
		
		public esQueryItem GPSInstallType
		{
			get
			{
				return new esQueryItem(this, CGpsMetadata.ColumnNames.GPSInstallType, esSystemType.String);
			}
		} 
		
		#endregion

		protected esCGpsQuery()
		{
		}
	}

	public class CGpsCollection : esCGpsCollection, IEnumerable<CGps>
	{
        #region Extensibility
        
        /// <summary>
        /// Holds the single query shared by Query, GetDynamicQuery and Load; null until one of them
        /// creates or assigns it.
        /// </summary>
        private CGpsQuery query;
		
		public CGpsCollection() : base()
		{
        }

		#region Implicit Casting to a List

        /// <summary>
        /// Copies the entities into a new List by enumerating through IEnumerable&lt;CGps&gt;, so
        /// later changes to the list do not touch the collection.
        /// </summary>
        public static implicit operator List<CGps>(CGpsCollection coll)
        {
            List<CGps> list = new List<CGps>();

            foreach (CGps entity in (IEnumerable<CGps>)coll)
	        {
	            list.Add(entity);
	        }

            return list;
        }
		
		#endregion

		protected override IMetadata Meta
		{
			get 
			{
				return CGpsMetadata.Meta();
			}
		}

		/// <summary>
		/// Uses the same lazy creation as Query, so both return the same cached query object.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (query is null)
			{
				this.query = new CGpsQuery();
				this.InitQuery(query);
			}
			return query;
		}
		 
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new CGps(row);
		}
		
		protected override esEntity CreateEntity()
		{
			return new CGps();
		}
		#endregion

		public CGpsQuery Query
		{
			get
			{
				if (query is null)
				{
					query = new CGpsQuery();
					InitQuery(query);
				}

				
				return query;
			}
		}
		
		/// <summary>
		/// After this, the next use of Query or GetDynamicQuery builds and hooks up a fresh
		/// CGpsQuery.
		/// </summary>
		public void QueryReset()
		{
			query = null;
		}
			

		/// <summary>
		/// Replaces the cached query with the caller's, hooks it to this collection, then loads
		/// through Query, which returns that same object. Passing null throws in InitQuery before
		/// any load runs. The result is whatever the query's Load returns.
		/// </summary>
		public bool Load(CGpsQuery query)
		{
            this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}

		public CGps AddNew()
		{
			CGps entity = base.AddNewEntity() as CGps;
			
			return entity;
		}

        /// <summary>
        /// The key is a Guid, matching the Guid Id column.
        /// </summary>
        public CGps FindByPrimaryKey(System.Guid id)
        {
            return base.FindByPrimaryKey(id) as CGps;
        }
		#region IEnumerable<CGps> Members

		/// <summary>
		/// Wraps the non-generic enumerator and casts each item; an item that is not a CGps is
		/// yielded as null.
		/// </summary>
		IEnumerator<CGps> IEnumerable<CGps>.GetEnumerator()
		{
			System.Collections.IEnumerable enumerable = this;
			System.Collections.IEnumerator iterator = enumerable.GetEnumerator();

			while (iterator.MoveNext())
			{
				yield return iterator.Current as CGps;
			}
		}

		#endregion
		
	
	}

	public class CGpsQuery : esCGpsQuery
	{
		public CGpsQuery()
		{

		}		
		
		/// <summary>
		/// Sets the alias under which this query's table appears when used in a join.
		/// </summary>
		public CGpsQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "CGpsQuery";
		}
		
	}

}
