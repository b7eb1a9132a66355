/*
 * Exposes the five V_AvailableJobSet columns as query items for building dynamic queries. Column
 * names come from VAvailableJobSetMetadata.ColumnNames, and Meta supplies the shared metadata
 * singleton.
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
	/// Encapsulates the 'V_AvailableJobSet' table
	/// </summary>
	
	public abstract class esVAvailableJobSetQuery : QueryBase
	{	
		#region Constructors		
		
		protected esVAvailableJobSetQuery() : base()
		{

		}
		
		#endregion
		
		#region esMetadata Accessor
		
        protected override IMetadata Meta
        {
            get
            {
                return VAvailableJobSetMetadata.Meta();
            }
        }
		
		#endregion
		
        #region Dynamic Query QueryItem Accessors
		
		/// <summary>
		/// Each getter creates a new esQueryItem bound to this query, using the same esSystemType
		/// the metadata gives the column; the other accessors follow this pattern.
		/// </summary>
		public esQueryItem InternalJobSetID
		{ 
			get 
			{ 
				return new esQueryItem(this, VAvailableJobSetMetadata.ColumnNames.InternalJobSetID, esSystemType.String); 
			} 
		} 
		
		public esQueryItem JobSetDate
		{ 
			get 
			{ 
				// DateTime here matches the JobSetDate column metadata, which also marks the
				// column as nullable.
				return new esQueryItem(this, VAvailableJobSetMetadata.ColumnNames.JobSetDate, esSystemType.DateTime); 
			} 
		} 
		
		public esQueryItem JobSetDuration
		{ 
			get 
			{ 
				return new esQueryItem(this, VAvailableJobSetMetadata.ColumnNames.JobSetDuration, esSystemType.Int32); 
			} 
		} 
		
		public esQueryItem ScheduledUser
		{ 
			get 
			{ 
				return new esQueryItem(this, VAvailableJobSetMetadata.ColumnNames.ScheduledUser, esSystemType.String); 
			} 
		} 
		
		public esQueryItem OperatingSiteID
		{ 
			get 
			{ 
				return new esQueryItem(this, VAvailableJobSetMetadata.ColumnNames.OperatingSiteID, esSystemType.String); 
			} 
		} 		

		#endregion		
	}
}
