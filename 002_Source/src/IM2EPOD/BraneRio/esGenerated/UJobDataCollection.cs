/*
 * Collections of UJobData entities loaded through EntitySpaces queries. The abstract base wires a
 * query to the collection in InitQuery, so loading that query calls OnQueryLoaded, which fills the
 * collection from the result table. UJobDataCollection keeps one query in a private field that
 * Query or GetDynamicQuery create on first use, Load replaces and QueryReset clears. After
 * loading, PopulateVirtualFields fills each job's filter and day-indicator fields, and
 * GetJobStatusCounts tallies jobs by computed state.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esUJobDataCollection : CollectionBase 
	{
		// For Designer
		public esUJobDataCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "UJobDataCollection";
		}

		protected void InitQuery(esUJobDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Returns true only when the populated collection holds at least one row.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);

			if (this.RowCount > 0 )
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		override protected void HookupQuery(esDynamicQuery query)
		{
		    // The as cast yields null for any query that is not an esUJobDataQuery, and InitQuery
		    // would then dereference null.
		    this.InitQuery(query as esUJobDataQuery);
		}
		
		#region Explicit Casting Methods
        public virtual UJobData DetachEntity(UJobData entity)
        {
            return base.DetachEntity(entity) as UJobData;
        }
        
        public virtual UJobData AttachEntity(UJobData entity)
        {
            return base.AttachEntity(entity) as UJobData;
        }
		
		public virtual void Combine(UJobDataCollection collection)
		{
			base.Combine(collection);
		}
		
	    /// <summary>
	    /// Hides the base indexer with a read-only typed one; an item that is not a UJobData comes
	    /// back as null.
	    /// </summary>
	    new public UJobData this[int index]
        {
            get
            {
                return base[index] as UJobData;
            }
        }
		#endregion
		
		
		
		
		
		#region IEnumerable<UJobData> Members

		override public Type GetEntityType()
		{
			return typeof(UJobData);
		}

		#endregion
	}
	
	
	
	public class UJobDataCollection : esUJobDataCollection, IEnumerable<UJobData>
	{
        /// <summary>
        /// Set the virtual fields on a collection of loaded jobs
        /// </summary>
	    public void PopulateVirtualFields()
	    {

	        // StandardUJDQ selects FilterLevel, Yesterday, Today and Tomorrow as constant
	        // placeholders ('' and 'N'), and this loop overwrites them for each job from its
	        // window dates and CalculateFilterLevel, using "Y"/"N" to match.
	        foreach (UJobData uj in this)
	        {
	            // Set the preview timeband indicators
	            var dateProperty = new Evvinia.CEApp.AppWide.DualDateProperty(uj.JobWindowStart, uj.JobWindowEnd);
	            uj.FilterLevel = uj.CalculateFilterLevel();
	            uj.Yesterday = dateProperty.Yesterday ? "Y" : "N";
	            uj.Today = dateProperty.Today ? "Y" : "N";
	            uj.Tomorrow = dateProperty.Tomorrow ? "Y" : "N";
	        }
	    }

	    public Dictionary<UJobData.JobState, int> GetJobStatusCounts()
	    {
	        
	        Dictionary<UJobData.JobState,int> retValue = new Dictionary<UJobData.JobState,int>();

	        foreach (UJobData uj in this)
	        {
	            UJobData.JobState jobState = uj.CalculateJobState();
                // A state with no jobs never becomes a key, and an empty collection gives an empty
                // dictionary; for example, jobs in states A, A and B give {A: 2, B: 1}.
                if (retValue.ContainsKey(jobState))
	                retValue[jobState] ++;
                else
	                retValue[jobState] = 1;

	        }

	        return retValue;
	    }
		
		
		
		
		/// <summary>
		/// Shared by Query, GetDynamicQuery, Load and QueryReset; setting it to null makes the next
		/// access build and hook a fresh query.
		/// </summary>
		private UJobDataQuery query;
		
		
		public UJobDataCollection()
		{

		}

		public static implicit operator List<UJobData>(UJobDataCollection coll)
		{
			List<UJobData> list = new List<UJobData>();
			
			// Builds a new list holding each entity, so later adds or removals on the collection
			// do not change the list.
			foreach (UJobData emp in coll)
				list.Add(emp);
				
		    return list;
		}

        protected override IMetadata Meta
        {
            get
            {
                return UJobDataMetadata.Meta();
            }
        }

		
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new UJobDataQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		override protected esEntity CreateEntityForCollection(DataRow row)
		{
			return new UJobData(row);
		}
		override protected esEntity CreateEntity()
		{
			return new UJobData();
		}
		
		
		#region Query Logic
		
		
		public UJobDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new UJobDataQuery();
					this.InitQuery(query);
				}
		
				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(UJobDataQuery query)
		{
			// The given query replaces the current one and is hooked to this collection before
			// loading, so its results fill this collection and Query returns it afterwards.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		#endregion
		
		#region Casting Methods 		

		public UJobData AddNew()
		{
			UJobData entity = base.AddNewEntity() as UJobData;
			
			return entity;
		}

        /// <summary>
        /// The primary key is the string InternalJobID.
        /// </summary>
        public UJobData FindByPrimaryKey(string internalJobID)
        {
            return base.FindByPrimaryKey(internalJobID) as UJobData;
        }
    
		#endregion
		
		#region IEnumerable<UJobData> Members

		IEnumerator<UJobData> IEnumerable<UJobData>.GetEnumerator()
		{
            // Each item is cast with as, so an item that is not a UJobData would be yielded as
            // null.
            foreach (object entity in (IEnumerable)this)
            {
                yield return entity as UJobData;
            }
		}

		#endregion
	}
}
