using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using EntitySpaces.Interfaces;
using EntitySpaces.Loader;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esSDeviceAppConfigCollection : CollectionBase
	{
		public esSDeviceAppConfigCollection() 
		{  
		} 

		protected override string GetCollectionName()
		{
			return "SDeviceAppConfigCollection";
		}

		#region Query Logic
		protected void InitQuery(esSDeviceAppConfigQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
		    query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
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

		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esSDeviceAppConfigQuery);
		}
		#endregion		

		#region IEnumerable<SDeviceAppConfig> Members

	    /// <summary>
	    /// Detaches and returns an SDeviceAppConfig entity;
	    /// returns null if not found;
	    /// </summary>
	    public virtual SDeviceAppConfig DetachEntity(SDeviceAppConfig entity)
	    {
	        return base.DetachEntity(entity) as SDeviceAppConfig;
	    }

	    /// <summary>
	    /// Attaches an SDeviceAppConfig entity;
	    /// </summary>
	    public virtual SDeviceAppConfig AttachEntity(SDeviceAppConfig entity)
	    {
	        return base.AttachEntity(entity) as SDeviceAppConfig;
	    }
	    /// <summary>
	    /// Combines another collection with this collection;
	    /// If the primary key is the same, the record is overwritten; If not the record is added.
	    /// </summary>
	    /// <param name="collection">A populated collection of the same type</param>
	    public virtual void Combine(SDeviceAppConfigCollection collection)
	    {
	        base.Combine(collection);
	    }

	    public new SDeviceAppConfig this[int index]
		{
			get	{ return base[index] as SDeviceAppConfig; }
		}
		
	    public override Type GetEntityType()
	    {
		    return typeof(SDeviceAppConfig);
	    }
		#endregion
    }
}
