using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates a collection of UJobSetData objects.
	/// </summary>
	public abstract class esUJobSetDataCollection : CollectionBase
	{
		#region Protected EntityCollection Overrides
		
		protected override string GetCollectionName()
		{
			return "UJobSetDataCollection";
        }
		
		#endregion

		#region Query Logic
		protected void InitQuery(esUJobSetDataQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
			return (this.RowCount > 0) ? true: false;
		}

		#endregion
		
		#region Dynamic Query Get Factory

		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esUJobSetDataQuery);
		}
		#endregion

		#region Strongly typed methods

		/// <summary>
		/// Detaches the supplied entity
		/// </summary>
		public new virtual UJobSetData DetachEntity(UJobSetData entity)
		{
			return base.DetachEntity(entity) as UJobSetData;
		}
		
		/// <summary>
		/// Attaches the supplied entity
		/// </summary>
		public virtual UJobSetData AttachEntity(UJobSetData entity)
		{
			return base.AttachEntity(entity) as UJobSetData;
		}
		
		/// <summary>
		/// Combines the passed in collection with this collection.  The data from the passed in collection
		/// is added in and takes precendence (overwrites) existing data.
		/// </summary>
		public virtual void Combine(UJobSetDataCollection collection)
		{
			base.Combine(collection);
		}

		public new UJobSetData this[int index]
		{
			get { return base[index] as UJobSetData; }
		}
		
		public override Type GetEntityType()
		{
			return typeof(UJobSetData);
		}

		#endregion
	}
}
