using System;
using System.Data;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
			
namespace BraneRio
{
	public class MVehicleTypeCollection : esMVehicleTypeCollection, IEnumerable<MVehicleType> 
	{
		public MVehicleTypeCollection()
		{
		}

		public static implicit operator List<MVehicleType>(MVehicleTypeCollection coll)
		{
			List<MVehicleType> list = new List<MVehicleType>();
			
			foreach (MVehicleType emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
		}

		#region Housekeeping methods

		protected override IMetadata Meta
		{
			get { return MVehicleTypeMetadata.Meta(); }
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MVehicleTypeQuery();
				base.InitQuery(query);
			}
	
			return this.query;
		}
		
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new MVehicleType(row);
		}
		
		protected override esEntity CreateEntity()
		{
			return new MVehicleType();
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

		#region IEnumerable<MVehicleType> Members
		IEnumerator<MVehicleType> IEnumerable<MVehicleType>.GetEnumerator()
		{
			foreach (MVehicleType obj in (System.Collections.IEnumerable)this)
			{
				yield return obj;
			}
		}
		#endregion
		
		/// <summary>
		/// Creates a new MVehicleType object and adds it to this collection.
		/// </summary>
		/// <returns>A new MVehicleType object.</returns>
		public MVehicleType AddNew()
		{
			MVehicleType entity = base.AddNewEntity() as MVehicleType;
			
			return entity;
		}

		/// <summary>
		/// Finds MVehicleType objects based on its primary key values and adds it to this collection.
		/// Load the results into this collection if they are not already loaded.
		/// </summary>
		/// <returns>The entity if found, otherwiseNull.</returns>
		public MVehicleType FindByPrimaryKey(System.String vehicleTypeID)
		{
			return base.FindByPrimaryKey(vehicleTypeID) as MVehicleType;
		}

	}
}
