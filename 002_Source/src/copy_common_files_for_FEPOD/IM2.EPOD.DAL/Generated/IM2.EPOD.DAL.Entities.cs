/*
 * Defines the concrete vehicle entity that users instantiate. It supplies a lazily built
 * MVehicleQuery that is wired to this entity through InitQuery, so query loads fill this object.
 * The empty key hooks and empty hierarchical list mean that saving does no key propagation to
 * related records.
 */
using System.Data;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	#region MVehicle
	public class MVehicle : esMVehicle
	{
        /// <summary>
        /// Cached query shared by GetDynamicQuery, Query and Load. It stays alive across loads
        /// until QueryReset clears it.
        /// </summary>
        private MVehicleQuery query;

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

		public MVehicle()
		{
		}

		public MVehicle(DataRow row)
			: base(row)
		{
		}

		protected override IMetadata Meta
		{
			get
			{
				return MVehicleMetadata.Meta();
			}
		}

		protected override esMVehicleQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MVehicleQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		public MVehicleQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MVehicleQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// Drops the cached query so that the next access to Query or GetDynamicQuery builds a
		/// fresh one, without conditions added earlier.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}

		/// <summary>
		/// Adopts a caller-built query as the cached one and wires its load callback and connection
		/// to this entity. The load result is therefore delivered into this object.
		/// </summary>
		public bool Load(MVehicleQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
	}
	#endregion
}
