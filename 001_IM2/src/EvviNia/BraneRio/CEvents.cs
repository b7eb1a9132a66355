/*
 * Extends the event entity with three read-only values taken by column name from the loaded row,
 * each returning null when the column holds DBNull, plus a VehicleID value looked up from the
 * Context string. It also owns the query object. GetDynamicQuery and Query share the private query
 * field, creating and initialising it on first use. QueryReset clears that field so the next
 * access builds a fresh query. Load installs a caller's query, initialises it and then loads
 * through it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CEvents : esCEvents
	{
		// calculated properties based on the data {DateTime?, DateTime?, Guid?}
		protected override List<esPropertyDescriptor> GetLocalBindingProperties()
		{
			return new List<esPropertyDescriptor>
			{
				new esPropertyDescriptor(this, "MainTime", typeof(DateTime?)),
				new esPropertyDescriptor(this, "RelatedTime", typeof(DateTime?)),
				new esPropertyDescriptor(this, "RelatedGPS", typeof(Guid?)),
			};
		}
		public DateTime? MainTime
		{
			get
			{
				object o = this.GetColumn("MainTime");
				if (o == System.DBNull.Value) return null;
				// DateTime.ToLocalTime treats a value whose Kind is Unspecified as UTC, so a
				// stored time without a kind is shifted by the local offset.
				return ((DateTime)o).ToLocalTime();
			}
		}
		public DateTime? RelatedTime
		{
			get
			{
				object o = this.GetColumn("RelatedTime");
				if (o == System.DBNull.Value) return null;
				return ((DateTime?)o).Value.ToLocalTime();
			}
		}
		public Guid? RelatedGPS
		{
			get
			{
				object o = this.GetColumn("RelatedGPS");
				if (o == System.DBNull.Value) return null;
				return ((Guid?)o).Value;
			}
		}
        public string VehicleID
        {
            get
            {
                // Derived from the Context column rather than from a column of its own, so setting
                // Context changes this value.
                return GetKeyValueFromXml(this.Context, "VehicleID");
            }
        }
        
        // hierarchical properties
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            // Returns an empty list, so no hierarchical properties are exposed for binding.
            List<esPropertyDescriptor> data = new List<esPropertyDescriptor>();

            return data;
        }
        #region Hierarchical key support
        protected override void ApplyPreSaveKeys()
		{

		}
		
		// Call after SAVE
		protected override void ApplyPostSaveKeys()
		{

		}

		// Call after INSERT
		protected override void ApplyPostOneSaveKeys()
		{

		}
		#endregion
		// Parameterless Constructor
		public CEvents()
		{

		}

		// Pass the row down to the base class
		public CEvents(System.Data.DataRow row) : base(row)
		{

		}
			
		#region Query Logic

		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return CEventsMetadata.Meta();
			}
		}

		protected override esCEventsQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				// InitQuery hooks the load callback and connection before first use, so results
				// populate this entity.
				this.query = new CEventsQuery();
				this.InitQuery(query);
			}

			return this.query;
		}

		public CEventsQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CEventsQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(CEventsQuery query)
		{
			// Replaces any cached query, so Query returns this same instance and the load below
			// runs the caller's query.
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}

		private CEventsQuery query;
		#endregion
	}
}
