/*
 * A concrete GPS entity that supplies metadata and a cached dynamic query to the base mapping, and
 * exposes the record through IGPS. The IGPS members unwrap nullable columns with .Value, so
 * callers check Valid for the matching group first. Valid sorts the columns into Key, Additional
 * and Precision groups.
 */
using System.Data;
using BraneRio;using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using Evvinia.CEApp.FormatProviders;
using Evvinia.GlobalPositioning;


namespace BraneRio
{
	public class CGps : esCGps, IGPS
	{
		#region IGPS Members

		/// <summary>
		/// True only if every column of the requested group is non-null; any other flag value
		/// returns false. FixType and FixQuality belong to no group.
		/// </summary>
		bool IGPS.Valid(GPSValidity ValidFlag)
		{
			switch (ValidFlag)
			{
				case GPSValidity.Key:
					return Latitude != null && Longitude != null;
				case GPSValidity.Additional:
					return AboveSeaLevel != null && Speed != null && Heading != null;
				case GPSValidity.Precision:
					return Pdop != null && Hdop != null && Vdop != null;
			}
			return false;
		}

		decimal IGPS.Latitude
		{
			get
			{
				// Throws InvalidOperationException when Latitude is null; check Valid(Key) first.
				return Latitude.Value;
			}
		}

		decimal IGPS.Longitude
		{
			get
			{
				return Longitude.Value;
			}
		}

		LatitudeHemisphere IGPS.LatitudeHemisphere
		{
			get
			{
				// Zero counts as North; e.g. -33.9 gives South and 0.0 gives North.
				return Latitude.Value < 0 ? LatitudeHemisphere.South : LatitudeHemisphere.North;
			}
		}

		LongitudeHemisphere IGPS.LongitudeHemisphere
		{
			get
			{
				// Zero counts as East; e.g. -151.2 gives West.
				return Longitude.Value < 0 ? LongitudeHemisphere.West : LongitudeHemisphere.East;
			}
		}

		double IGPS.Velocity
		{
			get
			{
				return (double)Speed.Value;
			}
		}

		float IGPS.Heading
		{
			get
			{
				// Narrowing from double to float keeps about seven significant digits. The same
				// applies to the altitude and precision values below.
				return (float)Heading.Value;
			}
		}

		float IGPS.Altitude
		{
			get
			{
				return (float)AboveSeaLevel.Value;
			}
		}

		float IGPS.PDOP
		{
			get
			{
				return (float)Pdop.Value;
			}
		}

		float IGPS.HDOP
		{
			get
			{
				return (float)Hdop.Value;
			}
		}

		float IGPS.VDOP
		{
			get
			{
				return (float)Vdop.Value;
			}
		}

		string IGPS.FixType
		{
			get
			{
				return FixType;
			}
		}

		string IGPS.FixQuality
		{
			get
			{
				return FixQuality;
			}
		}

		#endregion

		#region GetProperties
		protected override System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> GetHierarchicalProperties()
		{
			System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> propertyCollection = new System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor>();

			return propertyCollection;
		}
		#endregion

        #region Key Related
		protected override void ApplyPreSaveKeys()
		{
		}
		
		protected override void ApplyPostSaveKeys() 
		{
		}

		protected override void ApplyPostOneSaveKeys() 
		{
		}
		

		#endregion

		#region Constructor

        public CGps()
			: base()
		{
		}

        public CGps(DataRow row)
			: base(row)
		{
		}	
        #endregion

		#region Properties
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return CGpsMetadata.Meta();
			}
		}
		#endregion
		
		#region Query Logic

		/// <summary>
		/// Creates and wires the query once; later calls return the same instance, which the Query
		/// property shares.
		/// </summary>
		protected override esCGpsQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CGpsQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		public CGpsQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CGpsQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		/// <summary>
		/// Clearing the cache makes the next access create and wire a fresh query.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Replaces the cached query with the caller's and rebinds it to this entity before
		/// loading, so a query built elsewhere still fills this entity.
		/// </summary>
		public bool Load(CGpsQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
			
		private CGpsQuery query;
	}
}
