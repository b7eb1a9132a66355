/*
 * Concrete entity for one U_JobSetData row: it supplies the shared UJobSetDataMetadata instance
 * and a lazily built UJobSetDataQuery that the base class loads through. GetDynamicQuery and Query
 * share one cached query field, which QueryReset clears and Load(query) replaces.
 */
using System.Data;
using System.Data.SqlTypes;
using System.Collections.Generic;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class UJobSetData : esUJobSetData
	{
		/// <summary>
		/// Returns an empty list, so this entity exposes no hierarchical child properties.
		/// </summary>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
			return props;
		}

		protected override void ApplyPreSaveKeys()
		{
			
		}

		protected override void ApplyPostSaveKeys()
		{
			
		}
		
		protected override void ApplyPostOneSaveKeys()
		{
			
		}

		#region IEsEntity Members
		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return UJobSetDataMetadata.Meta(); }
		}
		
		#endregion

		#region Dynamic Query Get Factory


		protected override esUJobSetDataQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new UJobSetDataQuery();
				base.InitQuery(this.query);
			}
			return this.query;
		}
			
		#endregion

		#region Properties
		
		/// <summary>
		/// Single cached query shared by Query, GetDynamicQuery and Load; InitQuery wires it so
		/// that loading fills this entity.
		/// </summary>
		private UJobSetDataQuery query;
		
		public UJobSetDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new UJobSetDataQuery();
					base.InitQuery(this.query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// Drops the cached query so the next access builds and wires a fresh one.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}

		/// <summary>
		/// 	Loads the entity using the passed in query
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public bool Load(UJobSetDataQuery query)
		{
			// The supplied query replaces any cached one and is wired to this entity before Load
			// runs, so its results populate this object.
			this.query = query;
			base.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
		
		#region Constructors
		public UJobSetData() : base()
		{
		}
	
		public UJobSetData(DataRow row) : base(row)
		{	
		}
		#endregion
		
	}
}
