using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.Loader;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esMUserCollection : CollectionBase
	{
		public esMUserCollection() 
		{  
		} 

		protected override string GetCollectionName()
		{
			return "MUserCollection";
		}

		#region Query Logic
		protected void InitQuery(esMUserQuery query)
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
			this.InitQuery(query as esMUserQuery);
		}
		#endregion		

		#region IEnumerable<MUser> Members

	    /// <summary>
	    /// Detaches and returns an MUser entity;
	    /// returns null if not found;
	    /// </summary>
	    public virtual MUser DetachEntity(MUser entity)
	    {
	        return base.DetachEntity(entity) as MUser;
	    }

	    /// <summary>
	    /// Attaches an MUser entity;
	    /// </summary>
	    public virtual MUser AttachEntity(MUser entity)
	    {
	        return base.AttachEntity(entity) as MUser;
	    }
	    /// <summary>
	    /// Combines another collection with this collection;
	    /// If the primary key is the same, the record is overwritten; If not the record is added.
	    /// </summary>
	    /// <param name="collection">A populated collection of the same type</param>
	    public virtual void Combine(MUserCollection collection)
	    {
	        base.Combine(collection);
	    }

	    public new MUser this[int index]
		{
			get	{ return base[index] as MUser; }
		}
		
	    public override Type GetEntityType()
	    {
		    return typeof(MUser);
	    }
		#endregion
    }
}
