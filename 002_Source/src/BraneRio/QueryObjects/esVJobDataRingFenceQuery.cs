/*
 * Abstract query base over V_JobDataRingFence that gives its three columns as query items, with
 * names taken from VJobDataRingFenceMetadata.ColumnNames; Meta points the query at that class's
 * shared metadata instance.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{	
	/// <summary>
	/// Encapsulates the 'V_JobDataRingFence' table
	/// </summary>
	
	public abstract class esVJobDataRingFenceQuery : QueryBase
	{	
		#region Constructors		
		
		protected esVJobDataRingFenceQuery() : base()
		{

		}
		
		#endregion
		
		#region esMetadata Accessor
		
        protected override IMetadata Meta
        {
            get
            {
                return VJobDataRingFenceMetadata.Meta();
            }
        }
		
		#endregion
		
        #region Dynamic Query QueryItem Accessors
		
		/// <summary>
		/// Each access builds a new esQueryItem bound to this query; all three columns are typed as
		/// String.
		/// </summary>
		public esQueryItem InternalJobID
		{ 
			get 
			{ 
				return new esQueryItem(this, VJobDataRingFenceMetadata.ColumnNames.InternalJobID, esSystemType.String); 
			} 
		} 
		
		public esQueryItem InternalJobSetID
		{ 
			get 
			{ 
				return new esQueryItem(this, VJobDataRingFenceMetadata.ColumnNames.InternalJobSetID, esSystemType.String); 
			} 
		} 
		
		public esQueryItem SiteAttributes
		{ 
			get 
			{ 
				return new esQueryItem(this, VJobDataRingFenceMetadata.ColumnNames.SiteAttributes, esSystemType.String); 
			} 
		} 		

		#endregion		
	}
}
