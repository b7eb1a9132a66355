using System.Data;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MVehicleType : esMVehicleType
	{
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
            List<esPropertyDescriptor> hidden = new List<esPropertyDescriptor>();
			return hidden;
		}
		
		/// <summary>
		/// Called before any Save().
		/// Allows the subclass to set keys.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
		}

		/// <summary>
		/// Called after Save().
		/// Allows the subclass to do a final save without worring about
		/// current state.
		/// </summary>
		protected override void ApplyPostSaveKeys()
		{
		}

		/// <summary>
		/// Called after any Saves excluding the first one.
		/// </summary>
		protected override void ApplyPostOneSaveKeys()
		{
		}
		
		#region Housekeeping methods
		
		public MVehicleType()
		{

		}

		public MVehicleType(DataRow row) : base(row)
		{

		}

		protected override IMetadata Meta
		{
			get { return MVehicleTypeMetadata.Meta(); }
		}

		protected override esMVehicleTypeQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MVehicleTypeQuery();
				this.InitQuery(query);
			}

			return this.query;
		}

		#region Query Logic
		public MVehicleTypeQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MVehicleTypeQuery();
					base.InitQuery(this.query);
				}
				
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}
		
		public bool Load(MVehicleTypeQuery query)
		{
			this.query = query;
			base.InitQuery(this.query);
			return this.Query.Load();
		}		

		private MVehicleTypeQuery query;
		#endregion
		#endregion
		
	}	
}
